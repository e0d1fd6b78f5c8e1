using UnityEngine;
/// <summary>
/// 领取活动所有奖励
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_ActivityComplete
{
    /// <summary>
    /// Not a ProtoMember. The reply carries only activityID and no reward list.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 活动ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint activityID ;



}
