/// <summary>
/// None is 0, so an unset field reads as None.
/// </summary>
public enum ActivityType
{
    None = 0,
    SignIn_ContinuousLoop = 1,//7天循环签到
    SignIn_Total = 2,//累积签到
    SignIn_Continuous = 3,//连续签到
    FreeCard = 4,//让利基金
    BenefitGift = 5,//重制版福利免费领取
    LimiteCopy = 6, //期间限定副本
    LimiteReward = 7, //期间悬赏副本
    PromotionActivity = 8, //拥兵进阶抽奖
}
