using UnityEngine;
/// <summary>
/// 领取活动奖励
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_ActivityReward
{

    /// <summary>
    /// Sent with rewardID at number 2; the reply echoes both under the same numbers.
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint activityID ;

    /// <summary>
    /// 奖励任务ID
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public uint rewardID ;

}
