using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 寇克公告修改返回
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_GuildNotice
{
    /// <summary>
    /// Not serialized.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 请求ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public int operaterID ;
    /// <summary>
    /// 寇克公告
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public string guildNotice ;


    /// <summary>
    /// 付费
    /// </summary>
    [ProtoBuf.ProtoMember(6)]
    public List<PropData> reward ;

}
