using UnityEngine;
/// <summary>
/// 领取签到（每月，每日，月卡）
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_SignReward
{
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
}
