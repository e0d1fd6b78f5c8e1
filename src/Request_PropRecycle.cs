using UnityEngine;
/// <summary>
/// 宝物回收
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_PropRecycle
{
    /// <summary>
    /// 属性ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint propID ;


    /// <summary>
    /// 属性数量
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public uint propAmount ;
}
