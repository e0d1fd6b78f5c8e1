using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 邮件奖励领取返回
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_MailReward
{
    /// <summary>
    /// Outside the protobuf contract.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 邮件ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint ID ;

    /// <summary>
    /// 奖励的东西
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public List<PropData> reward;

}
