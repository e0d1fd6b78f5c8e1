/*
 * Request wrapping one MessageData record as protobuf field 1.
 */
using UnityEngine;
/// <summary>
/// 发邮件
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_MessageSend 
{
    [ProtoBuf.ProtoMember(1)]
    public MessageData message;
}
