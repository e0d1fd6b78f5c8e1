using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 排行榜返回
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_RankData
{
    /// <summary>
    /// Not serialized by this contract.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 排行榜类型
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public int type ;

    /// <summary>
    /// 排行榜数据
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public List<RankData> datas ;
    /// <summary>
    /// 我的排行名次 0为未上榜
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public int rank  = 0;
}
