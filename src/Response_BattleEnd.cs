using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 允继续对战返回
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_BattleEnd
{
    /// <summary>
    /// Not part of the serialized body.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 比赛信息
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public BattleData battle ;

    /// <summary>
    /// 英雄状态 key  英雄位置 value 阵亡 1 存活 0
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public Dictionary<int, int> heroState;





}
