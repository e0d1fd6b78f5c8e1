using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 属性返回
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_PropRecycle
{
    /// <summary>
    /// Outside the protobuf contract.
    /// </summary>
    public uint msgID;
    public uint errorCode;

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

    /// <summary>
    /// 奖励
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public List<PropData> reward ;


}
