using UnityEngine;
/// <summary>
/// 抽奖记录
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_LotteryHistory
{

    /// <summary>
    /// 抽奖期数
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint lotteryID ;

}
