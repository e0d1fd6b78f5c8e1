using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 属性强化 无视钻石强化
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_PropUpgrade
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
    /// 强化的值
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public uint level ;
    /// <summary>
    /// 反馈价值
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public List<PropData> reward ;
}
