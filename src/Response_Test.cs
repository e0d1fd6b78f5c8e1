/*
 * Test reply whose dictionary uses tag 1, as in Request_Test.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 测试
/// </summary>
[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_Test
{
    /// <summary>
    /// Untagged, so protobuf-net never fills or writes msg.
    /// </summary>
    public string msg;
    [ProtoBuf.ProtoMember(1)]
    public Dictionary<uint , uint> dict;
}
