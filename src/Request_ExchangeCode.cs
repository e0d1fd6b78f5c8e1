using UnityEngine;
/// <summary>
/// 兑换码兑换
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_ExchangeCode
{
    /// <summary>
    /// 兑换码
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public string code ;
}
