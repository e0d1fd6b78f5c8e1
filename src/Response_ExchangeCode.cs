using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 兑换码兑换返回
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_ExchangeCode
{
    /// <summary>
    /// Not serialized by this contract.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 兑换码
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public string code ;

    /// <summary>
    /// 物品返回消息
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public List<PropData> reward ;

}
