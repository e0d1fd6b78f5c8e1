/// <summary>
/// Values start at 1 with no zero member, so a default value matches no name.
/// </summary>
public enum ActivityRewardType
{
    ReawardOfList=1,//列表领取
    RewardOfBuy=2,//购买基金所得
    RewardOfSignIn=3,//签到所得
    RewardOfBargainCard=4,//特惠卡所得
}
