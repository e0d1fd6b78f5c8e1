using UnityEngine;
/// <summary>
/// 寇克名称搜索
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_GuildSearch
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
    /// 寇克ID
    /// </summary>
    [ProtoBuf.ProtoMember(4)]
    public string guildID ;

}
