/*
 * Request body carrying one activity ID, tagged for protobuf-net serialization.
 */
using UnityEngine;
/// <summary>
/// 领取活动所有奖励
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_ActivityComplete
{

    [ProtoBuf.ProtoMember(1)]
    public uint activityID ;


}
