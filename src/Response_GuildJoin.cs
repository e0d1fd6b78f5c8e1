using UnityEngine;
/// <summary>
/// 寇克申请加入 自动加入返回
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_GuildJoin
{
    /// <summary>
    /// Not part of the contract.
    /// </summary>
    public uint msgID;
    public uint errorCode;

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



    /// <summary>
    /// 寇克信息
    /// </summary>
    [ProtoBuf.ProtoMember(5)]
    public GuildData guild ;
}
