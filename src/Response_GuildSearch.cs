using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 寇克名称搜索
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_GuildSearch
{
    /// <summary>
    /// Not a ProtoMember, so it never travels.
    /// </summary>
    public uint msgID;
    public uint errorCode;
    /// <summary>
    /// 请求ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public int operaterID ;
    /// <summary>
    /// 寇克信息
    /// </summary>
    [ProtoBuf.ProtoMember(5)]
    public GuildData guild ;



    /// <summary>
    /// 推荐寇克
    /// </summary>
    [ProtoBuf.ProtoMember(7)]
    public List<GuildData> guilds ;
}
