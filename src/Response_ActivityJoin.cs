using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 参与活动返回活动结果
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_ActivityJoin
{
    /// <summary>
    /// Not part of the protobuf contract; it stays 0 after decoding.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 活动ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public List<int> activityIDs;

    /// <summary>
    /// 活动是否参与 0 为成功，1为没有开始，2 为不是主动活动不能参与
    /// </summary>
    [ProtoBuf.ProtoMember(2)]

    public List<uint> resultCodes ;

    /// <summary>
    /// 具体活动
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public List<ActivityData> activitys ;

}
