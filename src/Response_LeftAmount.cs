using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 剩余次数返回
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_LeftAmount
{
    /// <summary>
    /// Not part of the contract, so a decoded message leaves it at 0.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 活动IDs
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public List<uint > eventIDs ;

    /// <summary>
    /// 各种数量
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public List<uint> amounts  ;
}
