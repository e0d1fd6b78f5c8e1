using UnityEngine;
/// <summary>
/// 邮件读取
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_MailRead
{
    /// <summary>
    /// 邮件ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint ID ;
}
