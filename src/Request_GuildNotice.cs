using UnityEngine;
/// <summary>
/// 寇克公告修改
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_GuildNotice
{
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

}
