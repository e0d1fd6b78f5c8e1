using UnityEngine;
/// <summary>
/// 不同职位的寇克操作返回
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_GuildOperater
{
    /// <summary>
    /// Not a ProtoMember, so decoding leaves it at 0.
    /// </summary>
    public uint msgID;
    public uint errorCode;
    /// <summary>
    /// 请求ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public int operaterID ;
  
    /// <summary>
    /// 目标对象的ID
    /// </summary>
    [ProtoBuf.ProtoMember(4)]
    public string targetID ;

    /// <summary>
    /// 时间戳
    /// </summary>
    [ProtoBuf.ProtoMember(8)]
    public int ticker;


}
