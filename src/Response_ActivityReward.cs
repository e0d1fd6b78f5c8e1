using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 领取活动奖励
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_ActivityReward
{
    /// <summary>
    /// Not serialized, so this contract never sets it.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 活动ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint activityID ;

    /// <summary>
    /// 奖励任务ID
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public uint rewardID ;
    /// <summary>
    /// 一些奖励
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public List<PropData> reward ;


}
