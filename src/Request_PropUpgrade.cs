using UnityEngine;
/// <summary>
/// 属性强化 无视钻石强化
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_PropUpgrade
{
    /// <summary>
    /// 属性ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint propID ;
    /// <summary>
    /// 强化的值
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public uint level ;
}
