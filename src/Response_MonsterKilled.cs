using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;

/// <summary>
/// 宝箱探索
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_MonsterKilled
{
    /// <summary>
    /// Not part of the serialized body.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 关卡ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint levelID ;

    /// <summary>
    /// 宝箱序列
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public uint bpIndex ;

    /// <summary>
    /// 怪物ID
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public uint monsterID ;

    /// <summary>
    /// 奖励信息
    /// </summary>
    [ProtoBuf.ProtoMember(4)]
    public List<PropData> reward ;

}
