using UnityEngine;
/// <summary>
/// 擂台对战视频请求
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_BattleVideo
{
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
}
