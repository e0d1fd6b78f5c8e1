/// <summary>
/// Numeric codes for activity unlock kinds; value 3 is skipped, DailyOnline is 10.
/// </summary>
public enum ActivityUnlockType
{
    None = 0,
    MaxLevel = 1,
    Advertisement = 2,
    RebornTimes = 4,
    HeroAmount = 5,
    OnlineTime = 6,
    RankRange = 7,
    ChargeAmount = 8,
    VIPLevel = 9,
    DailyOnline = 10,//每日在线的时间 SingleValue
}
