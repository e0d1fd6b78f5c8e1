using UnityEngine;
/// <summary>
/// 万战契约升级
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_WZXCLevelUp
{
    /// <summary>
    /// 属性ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint propID ;

    /// <summary>
    /// 等级
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public uint level ;
}
