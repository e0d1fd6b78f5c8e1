using UnityEngine;
/// <summary>
/// 擂台对战结果返回
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_BattleDetail
{
    /// <summary>
    /// Not serialized.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 擂台ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public int battleID;


    /// <summary>
    /// 比赛信息
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public BattleGame battle;
}
