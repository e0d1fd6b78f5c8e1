/*
 * Echoes propID and level at the request's tags 1 and 2 and adds one PropData at tag 3; msgID and
 * errorCode are untagged.
 */
using UnityEngine;
/// <summary>
/// 万战契约升级
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_WZXCLevelUp
{
    public uint msgID;
    public uint errorCode;

    [ProtoBuf.ProtoMember(1)]
    public uint propID ;


    [ProtoBuf.ProtoMember(2)]
    public uint level ;

    /// <summary>
    /// 属性
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public PropData prop;
}
