using UnityEngine;
/// <summary>
/// 抽奖记录
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_LotteryHistory
{
    /// <summary>
    /// Not part of the contract; it stays at its default.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 抽奖期数
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint lotteryID ;
    /// <summary>
    /// 抽奖具体信息
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public LotteryData reward ;
}
