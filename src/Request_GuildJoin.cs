using UnityEngine;
/// <summary>
/// 寇克申请加入 自动加入
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_GuildJoin
{

    /// <summary>
    /// 请求ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public int operaterID ;


    /// <summary>
    /// 寇克ID
    /// </summary>
    [ProtoBuf.ProtoMember(4)]
    public string guildID ;


}
