using UnityEngine;
/// <summary>
/// 邮件返回
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_MailDelete
{
    /// <summary>
    /// Not a ProtoMember. The reply carries only the ID.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 邮件ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint ID ;


}
