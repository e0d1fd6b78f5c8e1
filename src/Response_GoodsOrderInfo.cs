using UnityEngine;
/// <summary>
/// 充值
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_GoodsOrderInfo
{
    /// <summary>
    /// Not serialized by protobuf-net.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 微信平台 1 苹果平台 0 安卓平台 -1
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public int platform;

    /// <summary>
    /// 订单类型 1 为商品，2 为月卡，3，为祈祷气氛 
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public int orderType;

    /// <summary>
    /// Fields 1 to 3 echo the request; orderData, at 4, carries the WeChat order string.
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public int goodsID;

    /// <summary>
    /// 订单信息 微信的 字符串
    /// </summary>
    [ProtoBuf.ProtoMember(4)]
    public string orderData;
}
