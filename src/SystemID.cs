/// <summary>
/// Sub command IDs of System replies, read by MainLogic.SystemCmdHandler: the SystemSubID numbers.
/// DisConnect has no SystemSubID and takes the unused 2.
/// </summary>
public enum SystemID
{
    Heartbeat = 0,
    VersionVerification = 1,
    LotteryShop = 11,
    CopyMap = 12,
    HeroSkill = 13,
    FoodShop = 14,
    RandomEvent = 15,
    SecretBox = 16,
    DisConnect = 2,
}
