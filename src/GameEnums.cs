/// <summary>
/// Integer enums for game, UI, network and resource codes. GenerError, GuildOperater, MessageType,
/// PropType, UserAttribute and UserSubID give two names to one value, which C# allows;
/// Enum.ToString on such a value may return either name, and a switch cannot list both as cases.
/// Enums that share member names often number them differently, so a value must not be cast from
/// one enum to another. Many enums start at 1, so a default or zero-filled field of such a type
/// holds a value with no name.
/// </summary>
public enum EffectHitSkillType
{
    All = 1,
    BothMPSPSkill = 2,
    /// <summary>
    /// MPSkill 3 and SPSkill 4 carry the same numbers as in SkillType.
    /// </summary>
    MPSkill = 3,
    SPSkill = 4,
}

/// <summary>
/// Consecutive from 0 to 18, so every value fits an index into a 19-slot array.
/// </summary>
public enum EffectStatus
{
    isInvincible = 0,
    banMove = 1,
    isIgnoreHurt = 2,
    comboIgnoreHurt = 3,
    banSomersault = 4,
    banNormalAttack = 5,
    banMagicSkill = 6,
    banSpiritSkill = 7,
    banHPRecover = 8,
    banMPRecover = 9,
    banBeHurt = 10,
    banDebuff = 11,
    banTrack = 12,
    banKnockBack = 13,
    banKnockUp = 14,
    banKnockDown = 15,
    banInSky = 16,
    banOnCatch = 17,
    banRotate = 18,
}

/// <summary>
/// Starts at 1, so 0 is not a member.
/// </summary>
public enum EquipType
{
    Weapon = 1,
    Armour = 2,
    Helmet = 3,
    Cuff = 4,
    Shoe = 5,
}

/// <summary>
/// Values run from 1 to 4; none is 0, so an unset field does not read as RightNow.
/// </summary>
public enum EventTimeType
{
    RightNow = 1,
    WaitForSeconds = 2,
    WaitUntil = 3,
    QuickFinish = 4,
}

/// <summary>
/// Register is 0 and therefore also the default value.
/// </summary>
public enum FunctionAvailable
{
    Register = 0,
    Login = 1,
    OtherPay = 2,
    Gift = 3,
}

public enum GameMode
{
    None = 0,
    MainCity = 1,
}

/// <summary>
/// Ready is 0, so a default GameState reads as Ready.
/// </summary>
public enum GameState
{
    Ready = 0,
    Start = 1,
    Pause = 2,
    End = 3,
}

public enum GameSubID
{
    Status = 0,
    Operate = 1,
    MonsterKilled = 2,
    NewLevel = 3,
    BoxReward = 4,
}

/// <summary>
/// OK is 0, and the screens read it under the names Success, Succeed, CommandOK, NONE, None and
/// error_success as well. NO_DATA is 1, which the local server never sends.
/// </summary>
public enum GenerError
{
    OK = 0,
    Success = 0,
    Succeed = 0,
    CommandOK = 0,
    NONE = 0,
    None = 0,
    error_success = 0,
    /// <summary>
    /// The error codes run from 1 to 7 with no gaps.
    /// </summary>
    NO_DATA = 1,
    NOT_EXIST = 2,
    NOT_ENOUGH = 3,
    INTERAL = 4,
    ALREADY_EXIST = 5,
    NOT_CORRENT = 6,
    TooMuch = 7,
}

public enum GuideType
{
    HeroUnlock = 1,
}

public enum GuildOperater
{
    GuildList = 1,
    GuildCreate = 2,
    GuildJoin = 3,
    GuildNotice = 4,
    GuildLeave = 5,
    GuildMemberKick = 6,
    GuildChairmanChange = 7,
    GuildDissolve = 8,
    /// <summary>
    /// GuildKickOut is 6, the same value as GuildMemberKick, so the two compare equal; GuildDispose
    /// takes 9.
    /// </summary>
    GuildKickOut = 6,
    GuildDispose = 9,
}

public enum IconType
{
    None = 0,
    Round = 1,
    Square = 2,
    Diamond = 3,
}

public enum InputType
{
    None = 0,
    Click = 1,
    DoubleClick = 2,
    Drag = 3,
    Gesture = 4,
}

/// <summary>
/// Has only None; PromptID and ToolTipID below likewise hold None alone, so any other value read
/// into them has no name.
/// </summary>
public enum ItemOperateErrorCode
{
    None = 0,
}

public enum ItemState
{
    None = 0,
    Normal = 1,
    HighLight = 2,
}

/// <summary>
/// Starts at 1 with Default, so 0 has no name.
/// </summary>
public enum LanguageType
{
    Default = 1,
    SimplifiedChinese = 2,
    English = 3,
    TraditionnalChinese = 4,
    Japanese = 5,
    Korean = 6,
}

/// <summary>
/// Scene, Wall, Door and HideObject are each one lower here than in ObjectLayers, UI, Hero and
/// Monster agree, and Effect is 16 against 17; a value converts between the two only by name.
/// </summary>
public enum Layers
{
    UI = 5,
    Scene = 8,
    Wall = 9,
    Door = 10,
    HideObject = 11,
    Hero = 13,
    Monster = 14,
    Box = 15,
    Effect = 16,
}

/// <summary>
/// None is 0; Story and Reward fall between Pause and End in numeric order.
/// </summary>
public enum LevelState
{
    None = 0,
    Start = 1,
    Pause = 2,
    Story = 3,
    Reward = 4,
    End = 5,
}

public enum LoginErrorCode
{
    None = 0,
    AccountUncorrect = 1,
    PasswordUncorrect = 2,
    LoginRepeat = 3,
}

/// <summary>
/// Values 10, 20, 30, 50 and 100, with gaps between them; 0 has no name.
/// </summary>
public enum MainID
{
    System = 10,
    User = 20,
    Sociality = 30,
    Game = 50,
    UI = 100,
}

public enum MessageIdentifiers
{
    NULL = 0,
    CONNECTION_REQUEST_ACEPTED = 1,
    CONNECTION_ATTEMPT_FAILED = 2,
    CONNECTION_LOST = 3,
    NEW_INCOMING_CONNECTION = 4,
}

public enum MessageType
{
    None = 0,
    Camp = 1,
    Guild = 2,
    Personal = 3,
    /// <summary>
    /// GuildPrivate shares 2 with Guild; FeedBack 98 and GMTool 99 sit apart from the 0 to 5 block.
    /// </summary>
    GuildPrivate = 2,
    World = 4,
    System = 5,
    FeedBack = 98,
    GMTool = 99,
}

public enum MonsterType
{
    None = 0,
    Normal = 1,
    Elite = 2,
    Boss = 3,
}

/// <summary>
/// AbstractMove casts its int constructor argument to this enum without a range check, so an int
/// outside 0 to 4 gives an unnamed value.
/// </summary>
public enum MoveType
{
    None = 0,
    DirectionMove = 1,
    PointMove = 2,
    TimeMove = 3,
    MouseMove = 4,
}

public enum OtherNoticeType
{
    Mail = 1,
    Hero = 2,
    Horse = 3,
    Weapon = 4,
    Equipment = 5,
    Battle = 6,
    NormalTask = 7,
    RoyalMission = 8,
}

/// <summary>
/// No member has the value 2: Wayward is 1 and Honest is 3.
/// </summary>
public enum Nature
{
    Impulsive = 0,
    Wayward = 1,
    Honest = 3,
    Clever = 4,
    Proud = 5,
}

public enum NetworkType
{
    None = 0,
    CarrierData = 1,
    Wifi = 2,
}

public enum NoticeType
{
    single = 0,
    singleLevel = 1,
    all = 2,
    channel = 3,
}

/// <summary>
/// The Box member of Layers takes 15, the value NPC has here, and Prop 16 matches Effect in Layers.
/// </summary>
public enum ObjectLayers
{
    UI = 5,
    NGUI = 8,
    Scene = 9,
    Wall = 10,
    Door = 11,
    HideObject = 12,
    Hero = 13,
    Monster = 14,
    NPC = 15,
    Prop = 16,
    Effect = 17,
}

public enum Occupation
{
    Melee = 0,
    Remote = 1,
    Tank = 2,
    Support = 3,
    Jungle = 4,
    ADC = 5,
}

/// <summary>
/// CityB is 1 here but 4 in OneWZXCValue, and MasterB and HeroB differ too, so the two enums do not
/// convert by number.
/// </summary>
public enum OneCMHValue
{
    CityB = 1,
    MasterB = 2,
    HeroB = 3,
}

public enum OneWZXCValue
{
    MasterB = 1,
    HeroB = 2,
    AuraB = 3,
    CityB = 4,
    PVPB = 5,
    /// <summary>
    /// Each P member is its B member plus 50, for example MasterB 1 and MasterP 51; PVPB 5 has no P
    /// partner.
    /// </summary>
    MasterP = 51,
    HeroP = 52,
    AuraP = 53,
    CityP = 54,
}

public enum OrderType
{
    ZuanShi = 0,
    Activity = 1,
}

/// <summary>
/// Consecutive from 0 to 42, and None is also the default.
/// </summary>
public enum PanelID
{
    None = 0,
    Panel_Start = 1,
    Panel_Loading = 2,
    Panel_Login = 3,
    Panel_Create = 4,
    Panel_Main = 5,
    Panel_Setting = 6,
    Panel_City = 7,
    Panel_Collection = 8,
    Panel_Policy = 9,
    Panel_Strategy = 10,
    Panel_Shop = 11,
    Panel_Office = 12,
    Panel_Armory = 13,
    Panel_Camp = 14,
    Panel_Factory = 15,
    Panel_Market = 16,
    Panel_Suburbs = 17,
    Panel_Farmland = 18,
    Panel_Master = 19,
    Panel_Chat = 20,
    Panel_Guild = 21,
    Panel_Mail = 22,
    Panel_Equip = 23,
    Panel_Battle = 24,
    Panel_Hero = 25,
    Panel_Rank = 26,
    Panel_BackPack = 27,
    Panel_Gate = 28,
    Panel_Aim = 29,
    Panel_Task = 30,
    Panel_Message = 31,
    Panel_Activity = 32,
    Panel_Reward = 33,
    Panel_Prop = 34,
    Panel_Sign = 35,
    Panel_Gift = 36,
    Panel_Payment = 37,
    Panel_Wait = 38,
    Panel_Confirm = 39,
    Panel_Instruction = 40,
    Panel_TradePropShop = 41,
    Panel_TradeFriendShop = 42,
}

public enum PromptID
{
    None = 0,
}

/// <summary>
/// Gold is 1 and Diamond 2 here, the reverse of PropType, where Diamond is 1 and Gold is 2;
/// Ticket_Skill 901 lies far outside PropType's range.
/// </summary>
public enum PropIDDefine
{
    Gold = 1,
    Diamond = 2,
    Ticket_Skill = 901,
}

/// <summary>
/// Numbered in blocks with gaps: 19, 20, 22, 26–30, 38–50, 56–60 and 64–70 are unused. Some types
/// have a second name: Gem is Diamond, soldierValue and trainDegree are Soldiers and Training,
/// OfficePosition and PersonTitle are the Contribution and Glory points that the office and title
/// ranks are counted from, and FuXiao, BuZhuang, QiYuan and JianChuang are the four WZXC
/// experience props 9–12.
/// </summary>
public enum PropType
{
    None = 0,
    Diamond = 1,
    Gold = 2,
    Fodder = 3,
    Soldiers = 4,
    Contribution = 5,
    Glory = 6,
    Training = 7,
    Physical = 8,
    WuLiEXP = 9,
    ZhiHuiEXP = 10,
    CeLueEXP = 11,
    XueShiEXP = 12,
    ArtifactPower = 13,
    Material = 21,
    WeaponPiece = 23,
    HorsePiece = 24,
    HeroPiece = 25,
    Hallow = 31,
    Artifact = 32,
    Weapon = 33,
    Horse = 34,
    Hero = 35,
    GiftBox = 36,
    Equipment = 51,
    SetA = 61,
    SetB = 62,
    SetC = 63,
    FengLu = 71,
    JueWei = 72,
    GuanZhi = 73,
    Gem = 1,
    soldierValue = 4,
    OfficePosition = 5,
    PersonTitle = 6,
    trainDegree = 7,
    FuXiao = 9,
    BuZhuang = 10,
    QiYuan = 11,
    JianChuang = 12,
    Knowledge = 14,
    Exploit = 15,
    Victory = 16,
    S_KGreatVictory = 17,
    S_KSmallVictory = 18,
    HeadIcon = 37,
    EquipmentWeapon = 52,
    EquipmentHorse = 53,
    EquipmentHallow = 54,
    EquipmentArtifact = 55,
    Title = 74,
}

/// <summary>
/// Starts at 1, so no option is 0.
/// </summary>
public enum PushOption
{
    Overlay = 1,
    HideCurrent = 2,
    Only = 3,
}

/// <summary>
/// Members run from 0 to 6 in listed order, so numeric comparisons follow that order.
/// </summary>
public enum RareType
{
    None = 0,
    BaiSe = 1,
    HuiSe = 2,
    HongSe = 3,
    ZiSe = 4,
    JinSe = 5,
    ShenQi = 6,
}

public enum RecordProcessType
{
    Addition = 0,
    OverWrite = 1,
    Recalculate = 2,
}

public enum RecordTaskType
{
    Task = 0,
    Diary = 1,
    ActivityUnlock = 2,
    ActivityReward = 3,
}

/// <summary>
/// Two blocks, 1 to 10 and 101 to 112; the values 11 to 100 have no names.
/// </summary>
public enum RecordType
{
    ShareGame = 1,
    Advertisement = 2,
    GoldAmount = 3,
    DiamondAmount = 4,
    FightAmount = 5,
    OnlineTime = 6,
    RankRange = 7,
    ChargeAmount = 8,
    VipLevel = 9,
    DailyOnline = 10,
    MaxLevel = 101,
    RebornTimes = 102,
    RandomEvent = 103,
    HeroAmount = 104,
    HeroLevelAmount = 105,
    HeroGildAmount = 106,
    FateActive = 107,
    WeaponSkill = 108,
    SkillAmount = 109,
    SkillLevelAmount = 110,
    MonsterKill = 111,
    BossKill = 112,
}

public enum ResetSystemType
{
    Start = 1,
    TimeProceeding = 2,
    TimePhysicalBuy = 3,
    End = 4,
}

public enum ResetTimeType
{
    None = 0,
    FixedTime = 1,
    IntervalTime = 2,
    DayIntervalTime = 3,
    DateTime = 4,
    Weekly = 5,
    Monthly = 6,
    DayFixedTime = 7,
    PerIntervalTime = 8,
    OnlineTime = 9,
    Yearly = 10,
}

public enum ResourceType
{
    None = 0,
    Config = 1,
    UI = 2,
    Scene = 3,
    Sound = 4,
    Hero = 5,
    Monster = 6,
    Effect = 7,
    Texture = 8,
}

public enum SDKPayType
{
    Alipay = 0,
    Wechat = 1,
    Apple = 2,
    Other = 3,
}

/// <summary>
/// The value 4 has no member; RollNotice is 5.
/// </summary>
public enum ServerNoticeType
{
    System = 0,
    World = 1,
    Chat = 2,
    Guild = 3,
    RollNotice = 5,
}

/// <summary>
/// Alipay and Wechat are 6 and 7 here but 0 and 1 in SDKPayType, so the two enums convert only by
/// name.
/// </summary>
public enum ServerPayType
{
    Alipay = 6,
    Wechat = 7,
}

public enum ServerState
{
    Normal = 1,
    Full = 2,
    Busy = 3,
    New = 4,
}

/// <summary>
/// Girl is 0, so it is also the default value.
/// </summary>
public enum Sex
{
    Girl = 0,
    Boy = 1,
}

public enum ShopType
{
    DiamondShop = 0,
    GiftShop = 1,
    VipShop = 2,
    DiamondBuy = 3,
    GoldShop = 4,
    FodderShop = 5,
}

/// <summary>
/// Consecutive from 0 to 31, thirty-two members.
/// </summary>
public enum SkillTriggerType
{
    None = 0,
    CharacterAttributeAddition = 1,
    SkillAttributeAddition = 2,
    OnMove = 3,
    OnSomersault = 4,
    OnAttack = 5,
    OnSkillHit = 6,
    OnBeHit = 7,
    OnBeSkillHit = 8,
    OnSelfHPLow = 9,
    OnEnemyHPLow = 10,
    OnSelfHPHigh = 11,
    OnEnemyHPHigh = 12,
    OnEnemyBuff = 13,
    OnDeadlyHit = 14,
    OnEnemyDie = 15,
    OnBeCritHit = 16,
    OnBeDodgeHit = 17,
    OnSelfBuff = 18,
    OnMonsterKilled = 19,
    OnLevelStart = 20,
    OnCritHit = 21,
    OnDodgeHit = 22,
    OnBuffEnd = 23,
    OnMonsterKillOnBuffInterval = 24,
    OnNoCritHit = 25,
    OnEverySelfHPLow = 26,
    OnNoInjureEveryGivenSecond = 27,
    OnComboAmount = 28,
    ActiveSkillRelease = 29,
    ActiveSkillHit = 30,
    OnRange = 31,
}

/// <summary>
/// Consecutive from 0 to 11.
/// </summary>
public enum SkillType
{
    None = 0,
    Somersault = 1,
    Attack = 2,
    MPSkill = 3,
    SPSkill = 4,
    ActionSkill = 5,
    PassiveSkill = 6,
    QTESkill = 7,
    StateSkill = 8,
    AttributeAdditionSkill = 9,
    ConnectSkill = 10,
    SommomSkill = 11,
}

public enum SocialitySubID
{
    Message = 0,
    FriendList = 1,
    AddFriend = 2,
    DeleteFriend = 3,
    Blacklist = 4,
    Gift = 5,
    Invite = 6,
}

public enum SoundType
{
    None = 0,
    Music = 1,
    Effect = 2,
    UI = 3,
    Dialog = 4,
}

public enum SpriteType
{
    None = 0,
    Common = 1,
    Avatar = 2,
    Item = 3,
    Text = 4,
    Texture = 5,
}

/// <summary>
/// Holds 0 and 1, then 11 to 16; 2 to 10 are unused.
/// </summary>
public enum SystemSubID
{
    HeartBeat = 0,
    VersionVerification = 1,
    LotteryShop = 11,
    CopyMap = 12,
    HeroSkill = 13,
    FoodShop = 14,
    RandomEvent = 15,
    SecretBox = 16,
}

/// <summary>
/// NormalTask is 0, so it is also the default.
/// </summary>
public enum TaskType
{
    NormalTask = 0,
    RoyalMission = 1,
    Recycle = 2,
}

/// <summary>
/// Same order as UserAttribute Mountain to Scenery, which are these values plus 20, for example
/// Shrine 2 and 22.
/// </summary>
public enum TerrianType
{
    Mountain = 0,
    River = 1,
    Shrine = 2,
    Frontier = 3,
    Scenery = 4,
}

public enum ToolTipID
{
    None = 0,
}

/// <summary>
/// Listed out of numeric order: MonthChange 100 follows DayChange 9, and LotteryHistory, NewChat
/// and ChatComplete, 127 to 129, follow OfflineRewardConfirm 20. Unused between 1 and 102 are 14,
/// 16, 21 to 27, 56, 65 to 69, 75, 77 to 79, 87 to 89 and 96 to 99.
/// </summary>
public enum UISubID
{
    ServerRole = 1,
    CreateRole = 2,
    Naming = 3,
    GameEnter = 4,
    GameLeave = 5,
    TerrianChange = 6,
    LeftAmount = 7,
    TimeReset = 8,
    DayChange = 9,
    MonthChange = 100,
    SignReward = 10,
    SalaryReward = 11,
    AuspiciousEvent = 12,
    PropData = 13,
    GoldConfirm = 15,
    OnlineReward = 17,
    OnlineRewardConfirm = 18,
    OfflineReward = 19,
    OfflineRewardConfirm = 20,
    LotteryHistory = 127,
    NewChat = 128,
    ChatComplete = 129,
    DiscoverStart = 28,
    DiscoverEnd = 29,
    CommandStart = 30,
    CommandEnd = 31,
    PhysicalReward = 32,
    PhysicalBuy = 33,
    PhysicalEventStart = 34,
    PhysicalEventEnd = 35,
    ProceedingStart = 36,
    ProceedingEnd = 37,
    WZXCLevelUp = 38,
    Employment = 39,
    Training = 40,
    LotteryFree = 41,
    LotteryBuy = 42,
    PropCreate = 43,
    PropReward = 44,
    PropUnlock = 45,
    PropUpgrade = 46,
    PropRecycle = 47,
    PropReset = 48,
    EquipmentChange = 49,
    BattleJoin = 50,
    BattleDetail = 51,
    BattleVideo = 52,
    HeroTreate = 53,
    BattleEnd = 54,
    BattleData = 55,
    MessageSend = 57,
    MessageNew = 58,
    RankData = 59,
    MailList = 60,
    MailNew = 61,
    MailRead = 62,
    MailReward = 63,
    MailDelete = 64,
    GuildCreate = 70,
    GuildJoin = 71,
    GuildSearch = 72,
    GuildOperater = 73,
    GuildNotice = 74,
    GuildCast = 76,
    TaskData = 80,
    TaskStart = 81,
    TaskNew = 82,
    TaskEnd = 83,
    ShopData = 84,
    ShopBuy = 85,
    ExchangeCode = 86,
    ActivityUnlock = 90,
    ActivityJoin = 91,
    ActivityComplete = 92,
    ActivityReward = 93,
    ActivityRewardBuy = 94,
    ActivityRewardSign = 95,
    GoodsOrderInfo = 101,
    RechargeInfo = 102,
}

/// <summary>
/// K, M, B and T are 1 to 4, single letters a to z are 5 to 30, and two-letter names run
/// alphabetically from aa 31 to cz 107. No member is named as, so from at onward each pair sits one
/// below its place in the full two-letter sequence: at is 49, ba 56.
/// </summary>
public enum UOfM
{
    K = 1,
    M = 2,
    B = 3,
    T = 4,
    a = 5,
    b = 6,
    c = 7,
    d = 8,
    e = 9,
    f = 10,
    g = 11,
    h = 12,
    i = 13,
    j = 14,
    k = 15,
    l = 16,
    m = 17,
    n = 18,
    o = 19,
    p = 20,
    q = 21,
    r = 22,
    s = 23,
    t = 24,
    u = 25,
    v = 26,
    w = 27,
    x = 28,
    y = 29,
    z = 30,
    aa = 31,
    ab = 32,
    ac = 33,
    ad = 34,
    ae = 35,
    af = 36,
    ag = 37,
    ah = 38,
    ai = 39,
    aj = 40,
    ak = 41,
    al = 42,
    am = 43,
    an = 44,
    ao = 45,
    ap = 46,
    aq = 47,
    ar = 48,
    at = 49,
    au = 50,
    av = 51,
    aw = 52,
    ax = 53,
    ay = 54,
    az = 55,
    ba = 56,
    bb = 57,
    bc = 58,
    bd = 59,
    be = 60,
    bf = 61,
    bg = 62,
    bh = 63,
    bi = 64,
    bj = 65,
    bk = 66,
    bl = 67,
    bm = 68,
    bn = 69,
    bo = 70,
    bp = 71,
    bq = 72,
    br = 73,
    bs = 74,
    bt = 75,
    bu = 76,
    bv = 77,
    bw = 78,
    bx = 79,
    by = 80,
    bz = 81,
    ca = 82,
    cb = 83,
    cc = 84,
    cd = 85,
    ce = 86,
    cf = 87,
    cg = 88,
    ch = 89,
    ci = 90,
    cj = 91,
    ck = 92,
    cl = 93,
    cm = 94,
    cn = 95,
    co = 96,
    cp = 97,
    cq = 98,
    cr = 99,
    cs = 100,
    ct = 101,
    cu = 102,
    cv = 103,
    cw = 104,
    cx = 105,
    cy = 106,
    cz = 107,
}

/// <summary>
/// Within each stat, Level, EXP and base values are 30, 40 and 50 plus the same offset, e.g.
/// CeLueLevel 32, CeLueEXP 42 and CeLue 52. 98, 99 and 109 are unused, and TimeEnd is 135. The
/// members after TimeEnd are second names of keys above, as the client reads them: the terrain
/// flags 20–24, the order slots 91–94, and the timers the local server writes. HeadID is 74, the
/// PropType.Title that PlayerData reports when the title changes.
/// </summary>
public enum UserAttribute
{
    /// <summary>
    /// Physical is 4 here but 8 in PropType, and WuLiEXP is 40 here but 9 there; the same names are
    /// different keys.
    /// </summary>
    Physical = 4,
    Mountain = 20,
    River = 21,
    Shrine = 22,
    Frontier = 23,
    Scenery = 24,
    WuLiLevel = 30,
    ZhiHuiLevel = 31,
    CeLueLevel = 32,
    XueShiLevel = 33,
    WuLiEXP = 40,
    ZhiHuiEXP = 41,
    CeLueEXP = 42,
    XueShiEXP = 43,
    WuLi = 50,
    ZhiHui = 51,
    CeLue = 52,
    XueShi = 53,
    MarchField = 70,
    MarchHero1 = 71,
    MarchHero2 = 72,
    MarchHero3 = 73,
    TimeStart = 90,
    TimePolicy = 91,
    TimeArmy = 92,
    TimeGoods = 93,
    TimeEquipment = 94,
    SignAmount = 95,
    SuitSet = 96,
    OnlineTicker = 97,
    TimeCreate = 100,
    TimeOffline = 101,
    TimePhysical = 102,
    TimeFarm = 103,
    TimeGold = 104,
    TimePhysicalBuy = 105,
    TimeOnline = 106,
    TimeSalary = 107,
    TimeAuspiciousEvent = 108,
    TimeFish = 110,
    TimeHunt = 111,
    TimeKongFu = 112,
    TimeRead = 113,
    TimeProceeding = 114,
    TimeDiscover = 115,
    TimeLottery = 116,
    TimeEmploye = 117,
    TimeTraining = 118,
    TimeCostLottery = 119,
    TimeExpedite = 120,
    TimeTreate = 121,
    TimeTerrian = 122,
    TimeDozenCostLottery = 123,
    TimeMarch = 124,
    TimeArtifactReset = 125,
    TimeArtifactDestroy = 126,
    TimeRoyalMission = 127,
    TimeFreeTreate = 128,
    TimeGuildCreate = 129,
    TimeGuildLeave = 130,
    TimeGuildNotice = 131,
    TimeDailySign = 132,
    TimeMonthSign = 133,
    TimeGuildDisslove = 134,
    TimeEnd = 135,
    TerrianFlagWood = 20,
    TerrianFlagWater = 21,
    TerrianFlagFire = 22,
    TerrianFlagMetal = 23,
    TerrianFlagEarth = 24,
    HeadID = 74,
    TimeCrime = 91,
    TimeAdmire = 92,
    TimePayoff = 93,
    TimeSteal = 94,
    TimePhysicalResetTicker = 102,
    TimeWarehouseFull = 103,
    TimeMineNull = 104,
    TimePhysicalBuyTicker = 105,
    TimeLotteryFreeRefresh = 116,
    TimeBattleJoin = 124,
    TimeGuildLeaveTicker = 130,
    TimeSignRewardLast = 132,
}

public enum UserSubID
{
    VisitorLogin = 0,
    Register = 1,
    Login = 2,
    Logout = 3,
    ServerList = 4,
    SystemNotice = 5,
    Kick = 6,
    EditPassword = 7,
    EditDetail = 8,
    Blinding = 9,
    Verification = 10,
    /// <summary>
    /// Test is 10, the same value as Verification, so the two compare equal.
    /// </summary>
    Test = 10,
}

/// <summary>
/// Unavailable is 0, so a default value reads as Unavailable.
/// </summary>
public enum VersionValidate
{
    Unavailable = 0,
    Available = 1,
    NeedUpdate = 2,
}
