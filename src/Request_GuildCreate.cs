using UnityEngine;
/// <summary>
/// 寇克创建
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_GuildCreate
{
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

}
