using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 领取签到（每月，每日，月卡）
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_SignReward
{
    /// <summary>
    /// Not serialized by protobuf-net; it holds its default unless assigned in code.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 天数 1 代表第一天 
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public int days ;
    /// <summary>
    /// 类型  1 月签  2 日签  3 月卡
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public int type;
    /// <summary>
    /// 奖励信息
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public List<PropData> reward;


    /// <summary>
    /// 时间戳
    /// </summary>
    [ProtoBuf.ProtoMember(5)]
    public int ticker;
}
