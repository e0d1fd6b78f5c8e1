/*
 * Test request carrying a uint-to-uint dictionary as protobuf field 1.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 测试消息
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_Test
{
    [ProtoBuf.ProtoMember(1)]
    public Dictionary<uint , uint> dict;
}
