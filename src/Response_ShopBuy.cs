using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 商城购买返回
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_ShopBuy
{
    /// <summary>
    /// Not serialized.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 商品ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint shopID ;

    /// <summary>
    /// 奖励
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public List<PropData> reward ;
}
