using System;
using System.Collections.Generic;

/// <summary>
/// 签到
/// </summary>
[Serializable]
public class SignRewardConfig
{
    public int ID;
    public int days;
    /// <summary>
    /// 奖励：每日基础奖励
    /// </summary>
    public PropInfo reward;
    /// <summary>
    /// 满足哪些月份条件
    /// </summary>
    public List<int> mouth;
    /// <summary>
    /// 额外奖励，key:道具ID，value:各个数量
    /// </summary>
    public Dictionary<int, int> extraReward;
}
