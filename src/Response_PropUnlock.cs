using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 属性解锁
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_PropUnlock
{
    /// <summary>
    /// Not serialized by protobuf-net.
    /// </summary>
    public uint msgID;
    public uint errorCode;
    /// <summary>
    /// 属性ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint propID ;
    /// <summary>
    /// 奖励 
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public List<PropData> reward ;
}
