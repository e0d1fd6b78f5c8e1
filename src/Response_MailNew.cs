using UnityEngine;
/// <summary>
/// 邮件返回
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_MailNew
{
    /// <summary>
    /// Not part of the serialized body.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 新的邮件信息
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public MailData mail ;


}
