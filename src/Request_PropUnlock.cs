using UnityEngine;
/// <summary>
/// 属性解锁
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_PropUnlock
{
    /// <summary>
    /// 属性ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint propID ;
}
