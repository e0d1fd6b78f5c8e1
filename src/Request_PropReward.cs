using UnityEngine;
/// <summary>
/// 属性加成值
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_PropReward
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
