using UnityEngine;
/// <summary>
/// 邮件奖励领取
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_MailReward 
{
    /// <summary>
    /// 邮件ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint ID ;
}
