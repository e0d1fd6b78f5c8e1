using UnityEngine;
/// <summary>
/// 邮件删除
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_MailDelete
{
    /// <summary>
    /// 邮件ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint ID ;
}
