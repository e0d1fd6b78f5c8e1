using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 探索返回
/// </summary>
[ProtoBuf.ProtoContract]
[System.Serializable]
public class Response_PropReward
{
    /// <summary>
    /// Not a ProtoMember, so it is never serialized.
    /// </summary>
    public uint msgID;
    public uint errorCode;


    /// <summary>
    /// 活动ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint eventID ;

    /// <summary>
    /// 奖励 如果没有则为空
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public List<PropData> reward ;

    /// <summary>
    /// 时间戳
    /// </summary>
    [ProtoBuf.ProtoMember(5)]
    public int ticker;

    /// <summary>
    /// 如果传1是快速探索 0不是 普通探索
    /// </summary>
    [ProtoBuf.ProtoMember(6)]
    public uint fast ;

}
