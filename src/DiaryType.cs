/// <summary>
/// Values run from 1 to 11; there is no zero member, so a default value matches none.
/// </summary>
public enum DiaryType
{
    HeroReward = 1,//奖励获得的伙伴
    MaxLevel = 2,//通关最高重试
    GoldAmount = 3,//消耗的金币总数
    DiamondAmount = 4,//消耗的元宝总数
    RebornTimes = 5,//重置进度数
    BossKill = 6,//最后消灭的boss
    FateReward = 7,//太阿奖励
    WeaponReward = 8,//神兵奖励
    SkillReward = 9,//仙术奖励
    FightAmount = 10,
    RandomEvent = 11,//随机事件

}
