using UnityEngine;
/// <summary>
/// 排行榜请求
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_RankData
{
    /// <summary>
    /// 排行榜类型
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public int type ;
}
