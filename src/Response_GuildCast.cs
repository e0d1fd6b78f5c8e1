using UnityEngine;
/// <summary>
/// 请求寇克进入心跳包
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_GuildCast
{
    /// <summary>
    /// 请求ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public int operaterID ;


}
