using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 剩余次数请求
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_LeftAmount
{
    /// <summary>
    /// 活动ID列表
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public List<uint> eventIDs ;

}
