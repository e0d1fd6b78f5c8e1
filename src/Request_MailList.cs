using UnityEngine;
/// <summary>
/// 邮件列表
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_MailList
{

}
