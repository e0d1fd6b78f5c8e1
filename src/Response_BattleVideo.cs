using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;

/// <summary>
/// 擂台对战视频请求
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_BattleVideo
{
    /// <summary>
    /// Not a ProtoMember, so it stays 0 after decoding.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 擂台ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public int battleID;

    #region 对局
    /// <summary>
    /// 轮局
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public int roundIndex;

    /// <summary>
    /// 视频
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public int videoIndex;
    #endregion




    #region 胜利方返回
    /// <summary>
    /// Undocumented int. player1 and player2 below are described as the players from before the
    /// win, so code must not reassume which side this names.
    /// </summary>
    [ProtoBuf.ProtoMember(4)]
    public int winnerPosition;

    /// <summary>
    /// 返回 赢之前 主动参与挑战的玩家
    /// </summary>
    [ProtoBuf.ProtoMember(5)]
    public BattlePlayer player1;

    /// <summary>
    /// 返回 赢之前 被挑战的玩家或者NPC
    /// </summary>
    [ProtoBuf.ProtoMember(6)]
    public BattlePlayer player2;

    /// <summary>
    /// 这一局视频对战
    /// </summary>
    [ProtoBuf.ProtoMember(7)]
    public List<BattleRound> rounds ;

    #endregion

}
