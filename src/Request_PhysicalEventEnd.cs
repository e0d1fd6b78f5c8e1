using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 活动 体力奖励探索 结束请求
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_PhysicalEventEnd
{
    /// <summary>
    /// 活动ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint eventID ;

    /// <summary>
    /// 如果传1是快速探索 0不是 普通探索
    /// </summary>
    [ProtoBuf.ProtoMember(6)]
    public uint fast ;
}



/// <summary>
/// Reply to the end request. It shares field numbers 1 and 6 with the request, so eventID and fast
/// are echoed back.
/// </summary>
[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_PhysicalEventEnd
{
    /// <summary>
    /// Not part of the protobuf contract; the serializer leaves it at its default.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// Number 5 is skipped, and fast keeps number 6 to match Request_PhysicalEventEnd.
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint eventID ;
    /// <summary>
    /// 奖励竞技币金币
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public List<PropData> reward ;

    /// <summary>
    /// Sent next to randomReward, number 4. An empty or missing list arrives as null rather than an
    /// empty list.
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public uint  randomID  ;

    /// <summary>
    /// 额外的随机奖励
    /// </summary>
    [ProtoBuf.ProtoMember(4)]
    public List<PropData> randomReward ;
    /// <summary>
    /// 如果传1是快速探索 0不是 普通探索
    /// </summary>
    [ProtoBuf.ProtoMember(6)]
    public uint fast ;

}
