using UnityEngine;
/// <summary>
/// 商城购买
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_ShopBuy
{
    /// <summary>
    /// 商品ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint shopID ;
}
