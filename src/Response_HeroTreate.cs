using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 英雄出现
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_HeroTreate
{
    /// <summary>
    /// Not a ProtoMember, so decoding leaves it at 0.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 英雄ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint heroID ;

    /// <summary>
    /// 奖励
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public List<PropData> reward ;
}
