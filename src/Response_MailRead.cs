using UnityEngine;
/// <summary>
/// 邮件读取返回
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_MailRead
{
    /// <summary>
    /// Not serialized. Only ID is carried back.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 邮件ID

    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint ID ;


}
