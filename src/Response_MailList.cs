/*
 * Reply holding a list of MailData records at field 1.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 邮件列表返回
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_MailList
{
    /// <summary>
    /// No ProtoMember tag here or on errorCode, so protobuf-net serializes neither.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 邮件列表显示
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public List<MailData> mails ;


}
