/// <summary>
/// Sub command IDs that UILogic sends under Module.Mdule_Game. Each equals the UISubID that
/// ServerLogic.UICmdHandler dispatches on; soldier employ and training are sent as Employment and
/// Training.
/// </summary>
public static class Command_Game
{
    /// <summary>
    /// Each value is a UISubID member cast to int, so renumbering UISubID changes the ID sent here
    /// without editing this class. Being const, each value can also serve as a switch case label.
    /// </summary>
    public const int Request_ServerRole = (int)UISubID.ServerRole;
    public const int Request_CreateRole = (int)UISubID.CreateRole;
    public const int Request_GameEnter = (int)UISubID.GameEnter;
    public const int Request_Naming = (int)UISubID.Naming;
    public const int Request_TimeReset = (int)UISubID.TimeReset;
    /// <summary>
    /// Spelled TerrianChange, as in UISubID; renaming the enum member alone stops this line from
    /// compiling.
    /// </summary>
    public const int Request_TerrianChange = (int)UISubID.TerrianChange;
    /// <summary>
    /// The prop requests (create, reward, recycle) each take the number of their own UISubID
    /// member.
    /// </summary>
    public const int Request_PropCreate = (int)UISubID.PropCreate;
    public const int Request_PropReward = (int)UISubID.PropReward;
    public const int Request_PropRecycle = (int)UISubID.PropRecycle;
    public const int Request_EquipmentChange = (int)UISubID.EquipmentChange;
    /// <summary>
    /// The five mail requests, from MailList to MailDelete, each take the number of the UISubID
    /// member with the same name.
    /// </summary>
    public const int Request_MailList = (int)UISubID.MailList;
    public const int Request_MailNew = (int)UISubID.MailNew;
    public const int Request_MailRead = (int)UISubID.MailRead;
    public const int Request_MailReward = (int)UISubID.MailReward;
    public const int Request_MailDelete = (int)UISubID.MailDelete;
    public const int Request_WZXCLevelUp = (int)UISubID.WZXCLevelUp;
    /// <summary>
    /// Reward, buy and the event start and end for physical each have their own sub ID, so a
    /// handler tells them apart by number alone.
    /// </summary>
    public const int Request_PhysicalReward = (int)UISubID.PhysicalReward;
    public const int Request_PhysicalBuy = (int)UISubID.PhysicalBuy;
    public const int Request_PhysicalEventStart = (int)UISubID.PhysicalEventStart;
    public const int Request_PhysicalEventEnd = (int)UISubID.PhysicalEventEnd;
    /// <summary>
    /// LeftAmount, SignReward and SalaryReward have no shared prefix but come from the same UISubID
    /// enum as the rest.
    /// </summary>
    public const int Request_LeftAmount = (int)UISubID.LeftAmount;
    public const int Request_SignReward = (int)UISubID.SignReward;
    public const int Request_SalaryReward = (int)UISubID.SalaryReward;
    /// <summary>
    /// Discover, Command and Proceeding each come as a Start and End pair with separate numbers; an
    /// End request never reuses its Start ID.
    /// </summary>
    public const int Request_DiscoverStart = (int)UISubID.DiscoverStart;
    public const int Request_DiscoverEnd = (int)UISubID.DiscoverEnd;
    public const int Request_CommandStart = (int)UISubID.CommandStart;
    public const int Request_CommandEnd = (int)UISubID.CommandEnd;
    public const int Request_ProceedingStart = (int)UISubID.ProceedingStart;
    public const int Request_ProceedingEnd = (int)UISubID.ProceedingEnd;
    /// <summary>
    /// The constant names keep their own spelling; only the UISubID member on the right decides the
    /// value.
    /// </summary>
    public const int Request_SoldierEmploye = (int)UISubID.Employment;
    public const int Request_SoldierTraining = (int)UISubID.Training;
    public const int Request_GuildSearch = (int)UISubID.GuildSearch;
    public const int Request_GuildCreate = (int)UISubID.GuildCreate;
    public const int Request_GuildJoin = (int)UISubID.GuildJoin;
    public const int Request_GuildNotice = (int)UISubID.GuildNotice;
    /// <summary>
    /// Spelled GuildOperater, as in UISubID; renaming that member alone stops this line from
    /// compiling.
    /// </summary>
    public const int Request_GuildOperater = (int)UISubID.GuildOperater;
    /// <summary>
    /// The task requests (data, auspicious event, new, start, end) come from UISubID members of the
    /// same names.
    /// </summary>
    public const int Request_TaskData = (int)UISubID.TaskData;
    public const int Request_AuspiciousEvent = (int)UISubID.AuspiciousEvent;
    public const int Request_TaskNew = (int)UISubID.TaskNew;
    public const int Request_TaskStart = (int)UISubID.TaskStart;
    public const int Request_TaskEnd = (int)UISubID.TaskEnd;
    /// <summary>
    /// The six activity requests take separate sub IDs, so unlock, join, reward, buy, sign and
    /// complete can each be handled on their own.
    /// </summary>
    public const int Request_ActivityUnlock = (int)UISubID.ActivityUnlock;
    public const int Request_ActivityJoin = (int)UISubID.ActivityJoin;
    public const int Request_ActivityReward = (int)UISubID.ActivityReward;
    public const int Request_ActivityRewardBuy = (int)UISubID.ActivityRewardBuy;
    public const int Request_ActivityRewardSign = (int)UISubID.ActivityRewardSign;
    public const int Request_ActivityComplete = (int)UISubID.ActivityComplete;
    public const int Request_PropUnlock = (int)UISubID.PropUnlock;
    /// <summary>
    /// Spelled HeroTreate, as in UISubID.
    /// </summary>
    public const int Request_HeroTreate = (int)UISubID.HeroTreate;
    public const int Request_PropReset = (int)UISubID.PropReset;
    public const int Request_PropUpgrade = (int)UISubID.PropUpgrade;
    /// <summary>
    /// Shop, exchange code and lottery requests follow the same pattern: one constant per UISubID
    /// member.
    /// </summary>
    public const int Request_ShopData = (int)UISubID.ShopData;
    public const int Request_ShopBuy = (int)UISubID.ShopBuy;
    public const int Request_ExchangeCode = (int)UISubID.ExchangeCode;
    public const int Request_LotteryFree = (int)UISubID.LotteryFree;
    public const int Request_LotteryBuy = (int)UISubID.LotteryBuy;
    public const int Request_LotteryHistory = (int)UISubID.LotteryHistory;
    /// <summary>
    /// The battle requests run from data to end, each through its own UISubID member.
    /// </summary>
    public const int Request_BattleData = (int)UISubID.BattleData;
    public const int Request_BattleJoin = (int)UISubID.BattleJoin;
    public const int Request_BattleDetail = (int)UISubID.BattleDetail;
    public const int Request_BattleVideo = (int)UISubID.BattleVideo;
    public const int Request_BattleEnd = (int)UISubID.BattleEnd;
    public const int Request_MessageSend = (int)UISubID.MessageSend;
    public const int Request_RankData = (int)UISubID.RankData;
    /// <summary>
    /// Each value comes from UISubID, so a new request needs a UISubID member and a ServerLogic
    /// case first.
    /// </summary>
    public const int Request_GoodsOrderInfo = (int)UISubID.GoodsOrderInfo;
}
