using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 寇克创建的返回
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_GuildCreate
{
    /// <summary>
    /// Not serialized by protobuf-net.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 请求ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public int operaterID ;
    /// <summary>
    /// 寇克名
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public string guildName;
    /// <summary>
    /// 寇克公告
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public string guildNotice ;
    /// <summary>
    /// 寇克信息
    /// </summary>
    [ProtoBuf.ProtoMember(5)]
    public GuildData guild ;


    /// <summary>
    /// Null when the server sends no items.
    /// </summary>
    [ProtoBuf.ProtoMember(6)]
    public List<PropData> reward ;
    

}
