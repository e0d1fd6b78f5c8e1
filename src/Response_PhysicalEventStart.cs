/*
 * Reply carrying event ID, physical PropData, reward time and ticker at tags 1, 3, 4 and 5;
 * untagged msgID and errorCode aren't serialized.
 */
using UnityEngine;
/// <summary>
/// 活动 体力奖励探索 开始请求
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_PhysicalEventStart
{
    public uint msgID;
    public uint errorCode;
    
    [ProtoBuf.ProtoMember(1)]
    public uint eventID;
    [ProtoBuf.ProtoMember(3)]
    public PropData physical;
    [ProtoBuf.ProtoMember(4)]
    public uint physicalRewardTime;
    [ProtoBuf.ProtoMember(5)]
    public uint ticker;

}
