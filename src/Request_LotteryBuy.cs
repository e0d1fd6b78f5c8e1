using UnityEngine;
/// <summary>
/// 抽奖
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_LotteryBuy
{
    /// <summary>
    /// 数量
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint amount ;
}
