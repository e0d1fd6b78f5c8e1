using UnityEngine;


/// <summary>
/// 宝箱探索
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_MonsterKilled
{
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
}
