using UnityEngine;
/// <summary>
/// 更新新邮件
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_MailNew
{

}
