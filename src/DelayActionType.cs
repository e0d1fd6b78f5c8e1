/// <summary>
/// Starts at 1, and both actions are described as running at midnight.
/// </summary>
public enum DelayActionType
{
    DayChange = 1,  //零点执行日变更
    PhysicalReward = 2, //零点执行体力时长领取奖励
}
