using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 抽奖
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_LotteryBuy
{
    /// <summary>
    /// Not a ProtoMember, so it never travels.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 数量
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint amount ;

    /// <summary>
    /// 奖励
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public List<PropData> reward ;


    /// <summary>
    /// 时间戳
    /// </summary>
    [ProtoBuf.ProtoMember(5)]
    public int ticker;



}
