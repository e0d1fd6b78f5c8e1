/*
 * Holds one player's client-side state and keeps derived values in step with it. LoadData rebuilds
 * everything from a UserData snapshot, then refreshes every notice flag and the bonus totals.
 * Later grants come through PropReward, which routes each prop to the hero, horse, weapon,
 * artifact, equip, wzxc or backpack handlers. Those handlers rebuild a per-source bonus
 * dictionary, TotalAddAttributeRecalculate sums the sources into totalAddAttribute, and
 * HeroAttribute reads those totals. Notice flags live in otherNotice and are rewritten by
 * OtherUpdate, which raises OnOtherUpdate. Several paths branch on Main.Instance.localServer: the
 * server sends running totals, while the local path sends deltas in lastNumber.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class PlayerData {

    public string ID;
    public string name;
    public int camp;
    /// <summary>
    /// Holds attribute keys in the range 20 to 24, not indexes. For example, an unlocked key 22 is
    /// stored as 22.
    /// </summary>
    public List<int> terrians;
    public int title;
    public PropData officePosition;
    public PropData personTitle;
    public string guildID;
    public string guildName;
    public List<MailData> mails;
    public Dictionary<int, List<MessageData>> messages;
    /// <summary>
    /// Seconds of online time the server had recorded when LoadData ran. It is also the offset the
    /// guild salary and online packet events subtract from the current time.
    /// </summary>
    public int onlineTicker;
    public int signDays;
    public int signMouth;
    public List<GameEvent> gameEvents;
    public List<GameEvent> taskEvents;
    public List<GameEvent> shopEvents;
    public List<WZXCAttribute> wzxcAttribute;
    /// <summary>
    /// Invoked by WZXCExperience with an ArrayList of the prop ID and its current level once the
    /// exp reaches the next level's requirement. Null means nobody listens.
    /// </summary>
    public CallbackWithArray wzxcLevelUpCallback;
    /// <summary>
    /// The hero, horse, weapon and hallow maps below are keyed by the prop config ID, so each
    /// config appears at most once.
    /// </summary>
    public Dictionary<int, PropConfig> hallows;
    public Dictionary<int, Artifact> artifacts;
    public Dictionary<int, PropConfig> weapons;
    public Dictionary<int, PropConfig> horses;
    /// <summary>
    /// Keyed by the equip's own instance ID, not its propID, so several copies of one equip prop
    /// can coexist. EquipAmount counts them by propID.
    /// </summary>
    public Dictionary<int, PropData> equips;
    /// <summary>
    /// Maps slot 1 to 5 to the instance ID of the equip in it. A value of 0 marks an empty slot.
    /// </summary>
    public Dictionary<int, int> equipsOn;
    public Dictionary<int, HeroConfig> heros;
    /// <summary>
    /// Caches a HeroInfo only for owned heroes. GetHeroInfo builds infos for other heroes on demand
    /// without storing them.
    /// </summary>
    public Dictionary<int, HeroInfo> heroInfos;
    /// <summary>
    /// The per-source sums below are cleared and rebuilt as a whole by their Recalculate methods.
    /// Nothing adds to them incrementally.
    /// </summary>
    protected Dictionary<int, int> heroAddAttribute;
    protected Dictionary<int, int> hallowAddAttribute;
    protected Dictionary<int, int> artifactAddAttribute;
    protected Dictionary<int, int> weaponAddAttribute;
    protected Dictionary<int, int> horseAddAttribute;
    /// <summary>
    /// Stays null until the first TotalAddAttributeRecalculate, which seeds its fixed key set.
    /// HeroAttribute checks ContainsKey, so it must not run while this is null.
    /// </summary>
    public Dictionary<int, int> totalAddAttribute;
    public int fieldID;
    /// <summary>
    /// Holds three hero IDs read from attributes 71 to 73, with 0 for a missing key. It is only
    /// rewritten when event 124 is active and fieldID is non-zero.
    /// </summary>
    public List<int> heroMarch;
    public List<BattleData> battles;
    public Dictionary<int, bool> otherNotice;
    /// <summary>
    /// Keyed by propID. It holds every prop whose type is not routed to heroes, horses, weapons,
    /// hallows, artifacts, equips, titles or ranks.
    /// </summary>
    protected Dictionary<int, PropData> mBackPack;
    public Dictionary<int, int> BuffAddAttribute;
    public Dictionary<int, float> mBuffTimeDict;
    protected List<DiaryData> mDiaryRecord;
    protected Dictionary<int, ActivityData> mActivity;
    protected Dictionary<int, OneTaskData> mActivityJoin;
    protected Dictionary<int, OneTaskData> mActivityReward;
    public DateTime offlineTime;
    public DateTime onlineTime;
    public DateTime createTime;

	/// <summary>
	/// Creates every collection empty, so methods can run before LoadData. It leaves
	/// totalAddAttribute null, and the first total recalculation fills it.
	/// </summary>
	public PlayerData()
    {
		terrians = new List<int>();
		mails = new List<MailData>();
        messages = new Dictionary<int, List<MessageData>>();
		signDays = 0;
        signMouth = 0;
		onlineTicker = 0;
        gameEvents = new List<GameEvent>();
        taskEvents = new List<GameEvent>();
        shopEvents = new List<GameEvent>();

        otherNotice = new Dictionary<int, bool>();
        // There is one notice flag per OtherNoticeType from 1 up to RoyalMission. OtherUpdate writes by
        // index, so this range must stay in step with the enum.
        for(int i = 1; i <= (int)OtherNoticeType.RoyalMission; i++)
        {
            otherNotice.Add(i, false);
        }

        wzxcAttribute = new List<WZXCAttribute>();

        // These four entries are the only wzxc attributes. LoadData finds them by propID 9 to 12
        // and assumes each one exists, because FindIndex returning -1 would throw an exception
        // there.
        WZXCAttribute tempWZXC = new WZXCAttribute();
        tempWZXC.propID = 9;
        tempWZXC.addKey = 2000101;
        wzxcAttribute.Add(tempWZXC);

        tempWZXC = new WZXCAttribute();
        tempWZXC.propID = 10;
        tempWZXC.addKey = 2000201;
        wzxcAttribute.Add(tempWZXC);

        tempWZXC = new WZXCAttribute();
        tempWZXC.propID = 11;
        tempWZXC.addKey = 2000301;
        wzxcAttribute.Add(tempWZXC);

        tempWZXC = new WZXCAttribute();
        tempWZXC.propID = 12;
        tempWZXC.addKey = 2000401;
        wzxcAttribute.Add(tempWZXC);

        heroAddAttribute = new Dictionary<int, int>();
        weaponAddAttribute = new Dictionary<int, int>();
        horseAddAttribute = new Dictionary<int, int>();
        artifactAddAttribute = new Dictionary<int, int>();
        hallowAddAttribute = new Dictionary<int, int>();
        battles = new List<BattleData>();
        heroMarch = new List<int>();

        // These maps are cleared and refilled by LoadData from the package props.
        mBackPack = new Dictionary<int, PropData>();
        heros = new Dictionary<int, HeroConfig>();
        hallows = new Dictionary<int, PropConfig>();
        weapons = new Dictionary<int, PropConfig>();
        horses = new Dictionary<int, PropConfig>();
        heroInfos = new Dictionary<int, HeroInfo>();
        artifacts = new Dictionary<int, Artifact>();
        equips = new Dictionary<int, PropData>();
        equipsOn = new Dictionary<int, int>();

        mDiaryRecord = new List<DiaryData>();
        mBuffTimeDict = new Dictionary<int, float>();

        // The activity maps are filled only through the Activity methods below. LoadData clears
        // them but never reloads them.
        mActivity = new Dictionary<int, ActivityData>();
        mActivityJoin = new Dictionary<int, OneTaskData>();
        mActivityReward = new Dictionary<int, OneTaskData>();
        BuffAddAttribute = new Dictionary<int, int>();

        // A placeholder hero sits under key 1 until LoadData clears heros.
        HeroConfig echan = new HeroConfig();
        heros.Add(1, echan);

        // Both times are provisional until LoadData replaces them from the server attributes.
        offlineTime = Tools.Now();
        onlineTime = Tools.Now();
    }

    /// <summary>
    /// Replaces the player state with the snapshot in data. Each scalar is first reset to a default
    /// and then overwritten only when its attribute key is present, so a missing key resets the
    /// value instead of keeping the old one. The collections are cleared and refilled in place. The
    /// order matters: tasks and shops load before the notice pass, props load before the ranks are
    /// resolved, and the bonus sums run last.
    /// </summary>
    public void LoadData(UserData data)
    {
        Debug.Log("LoadData: ");

        // Identity fields are copied without checks. Null strings from the snapshot stay null.
        ID = data.userID;
        camp = data.camp;
        name = data.userName;
        guildID = data.guildID;
        guildName = data.guildName;

        onlineTime = Tools.Now();
        // Attribute 106 holds the server login time. TimeDiffer is called on it first, before
        // onlineTime is parsed from the same value.
        if (data.attribute.ContainsKey(106))
        {
            Tools.TimeDiffer(data.attribute[106].ToString());
            onlineTime = Tools.GetTime(data.attribute[106].ToString());
            Debug.Log(Tools.Now()+ "  "+ onlineTime);
        }

        // When attribute 100 is absent, the creation time falls back to the load moment.
        createTime = Tools.Now();
        if(data.attribute.ContainsKey(100))
        {
            createTime = Tools.GetTime(data.attribute[100].ToString());
        }

        // When attribute 101 is absent, the offline time equals the load moment, so no time
        // appears to have passed offline.
        offlineTime = Tools.Now();
        if(data.attribute.ContainsKey(101))
        {
            offlineTime = Tools.GetTime(data.attribute[101].ToString());
        }

        signDays = 0;
        if (data.attribute.ContainsKey(95))
        {
            // Only the last two decimal digits count as sign-in days, so 1203 gives 3.
            signDays = data.attribute[95] % 100;
        }

        signMouth = 0;
        if (data.attribute.ContainsKey(133))
        {
            // Here signMouth is only a flag: 1 means the stored sign time falls in the current
            // month. Only the month is compared, not the year.
            if (Tools.GetTime(data.attribute[133].ToString()).Month == Tools.Now().Month)
            {
                signMouth = 1;
            }
        }

        // Attribute 97 feeds both OnlineTimeToday and the two ticker adjustments further down.
        onlineTicker = 0;
        if (data.attribute.ContainsKey(97))
        {
            onlineTicker = data.attribute[97];
        }

        // The list object is reused and refilled. A null data.mails leaves it empty.
        mails.Clear();
        if (data.mails != null)
        {
            for (int i = 0; i < data.mails.Count; i++)
            {
                mails.Add(data.mails[i]);
            }
        }

        // Battles are copied as given. Their newItem flags decide the battle notice later in this
        // method.
        battles.Clear();
        if (data.battles != null)
        {
            for (int i = 0; i < data.battles.Count; i++)
            {
                battles.Add(data.battles[i]);
            }
        }

        //后台任务数据
        LoadTaskData(data.tasks, data.attribute);

        //商城数据
        LoadShopData(data.shops, data.attribute);

        // The list is rebuilt from scratch, so a terrain that is no longer flagged disappears.
        terrians.Clear();
        // Attribute keys 20 to 24 flag unlocked terrains. The key itself is stored when its value
        // is 1.
        for (int i = 20; i <= 24; i++)
        {
            if (data.attribute.ContainsKey(i) && data.attribute[i]==1)
            {
                terrians.Add(i);
            }
        }

        // gameEvents is rebuilt in a fixed order: the listed IDs, then the four dynamic ones, then
        // 127, then 108. Lookups elsewhere go by eventID through FindIndex, so the order only
        // affects iteration.
        gameEvents.Clear();
		// Each ID in this list is an attribute key that holds the event's start ticker. A missing
		// key starts the event at 0.
		List<int> userEventID = new List<int>()
		{
		110,
		111,
		113,
		112,
		103,
        104,
        114,
        115,
        120,
        117,
        118,
        116,
        102,
        105,
        107,
        124,
        132,
        130
        };
		// Every listed ID gets an event even when its attribute is missing, so EventUpdate can
		// later find all of them.
		for (int i = 0; i < userEventID.Count;i++)
		{
			GameEvent gEvent = new GameEvent(userEventID[i], 0);
            if (data.attribute.ContainsKey(userEventID[i]))
            { 
			    gEvent.TimeCost(data.attribute[userEventID[i]]);
            }
            else
            {
                gEvent.TimeCost(0);
            }
            gameEvents.Add(gEvent);
		}

        // The field and march heroes are only loaded when event 124 is running. Otherwise the
        // previous fieldID and heroMarch stay as they were.
        if (data.attribute.ContainsKey(124) && data.attribute[124] != 0)
        {
            // A missing attribute 70 gives fieldID 0. In that case heroMarch is not cleared and
            // keeps its old three entries.
            fieldID = data.attribute.ContainsKey(70) ? data.attribute[70] : 0;
            if (fieldID != 0)
            {
                heroMarch.Clear();
                heroMarch.Add(data.attribute.ContainsKey(71) ? data.attribute[71] : 0); ;
                heroMarch.Add(data.attribute.ContainsKey(72) ? data.attribute[72] : 0); ;
                heroMarch.Add(data.attribute.ContainsKey(73) ? data.attribute[73] : 0); ;
            }
        }

        //为了适应动态的key，这里单独处理这一部分时间
        userEventID.Clear();
		// For these four, the attribute value is passed as the second constructor argument. The
		// event's resulting keyID is then used as a further attribute key holding the ticker. A
		// keyID that is 0 or missing passes -1 to TimeCost, and an absent attribute gives keyID 0
		// and a ticker of 0.
		userEventID.Add((int)UserAttribute.TimeCrime);
		userEventID.Add((int)UserAttribute.TimeAdmire);
		userEventID.Add((int)UserAttribute.TimePayoff);
		userEventID.Add((int)UserAttribute.TimeSteal);
		for (int i = 0; i < userEventID.Count;i++)
		{
            GameEvent gEvent = null;
            if (data.attribute.ContainsKey(userEventID[i]))
            {
                gEvent = new GameEvent(userEventID[i], data.attribute[userEventID[i]]);

                if (gEvent.keyID != 0 && data.attribute.ContainsKey(gEvent.keyID))
                {
                    gEvent.TimeCost(data.attribute[gEvent.keyID]);
                }
                else
                {
                    gEvent.TimeCost(-1);
                }
            }
            else
            {
                gEvent = new GameEvent(userEventID[i], 0);
                gEvent.TimeCost(0);
            }
            gameEvents.Add(gEvent);
		}
        // Guild salary and online packet events take their ticker from the current time. When
        // timeCost reads as non-zero, the part of onlineTicker not yet filling a whole period is
        // subtracted. Example: now 10000, onlineTicker 250 and timeCost 100 give 10000 - 50 =
        // 9950.
        userEventID.Clear();
        userEventID.Add(127);
        GameEvent guildSalaryEvent = new GameEvent(userEventID[0], 0);
        int cost = Tools.GetIntTime(Tools.Now());
        guildSalaryEvent.TimeCost(cost);
        // This guard keeps a period of zero out of the modulo below, where it would throw
        // DivideByZeroException.
        if (guildSalaryEvent.timeCost!=0)
        { 
            cost = cost - (onlineTicker % guildSalaryEvent.timeCost);
            guildSalaryEvent.TimeCost(cost);
        }
        gameEvents.Add(guildSalaryEvent);

        userEventID.Clear();
        userEventID.Add(108);
        GameEvent onlinePacketEvent = new GameEvent(userEventID[0], 0);
        // This follows the same adjustment as the guild salary event above, using this event's own
        // timeCost.
        cost = Tools.GetIntTime(Tools.Now());
        onlinePacketEvent.TimeCost(cost);
        if (onlinePacketEvent.timeCost != 0)
        {
            cost = cost - (onlineTicker % onlinePacketEvent.timeCost);
            onlinePacketEvent.TimeCost(cost);
        }
        gameEvents.Add(onlinePacketEvent);

        Debug.Log("游戏事件数量： " + gameEvents.Count);

        //武装戏春属性
        int index = wzxcAttribute.FindIndex(o => o.propID == 9);
        // Attributes 30 to 33 hold the levels and 40 to 43 the exp for propIDs 9 to 12, in that
        // order. The addValue is always refetched from config by level, so with both keys missing
        // it uses the level carried over from before.
        if (data.attribute.ContainsKey(30))
        {
            wzxcAttribute[index].level = data.attribute[30];
        }
        if (data.attribute.ContainsKey(40))
        {
            wzxcAttribute[index].exp = data.attribute[40];
        }
        wzxcAttribute[index].addValue=Game.Data.GetWZXCAttributeConfigAddValue(wzxcAttribute[index].propID, wzxcAttribute[index].level);


        // Same pattern for propID 10, with attributes 31 and 41.
        index = wzxcAttribute.FindIndex(o => o.propID == 10);
        if (data.attribute.ContainsKey(31))
        {
            wzxcAttribute[index].level = data.attribute[31];
        }
        if (data.attribute.ContainsKey(41))
        {
            wzxcAttribute[index].exp = data.attribute[41];
        }
        wzxcAttribute[index].addValue = Game.Data.GetWZXCAttributeConfigAddValue(wzxcAttribute[index].propID, wzxcAttribute[index].level);


        // Same pattern for propID 11, with attributes 32 and 42.
        index = wzxcAttribute.FindIndex(o => o.propID == 11);
        if (data.attribute.ContainsKey(32))
        {
            wzxcAttribute[index].level = data.attribute[32];
        }
        if (data.attribute.ContainsKey(42))
        {
            wzxcAttribute[index].exp = data.attribute[42];
        }
        wzxcAttribute[index].addValue = Game.Data.GetWZXCAttributeConfigAddValue(wzxcAttribute[index].propID, wzxcAttribute[index].level);


        // Same pattern for propID 12, with attributes 33 and 43.
        index = wzxcAttribute.FindIndex(o => o.propID == 12);
        if (data.attribute.ContainsKey(33))
        {
            wzxcAttribute[index].level = data.attribute[33];
        }
        if (data.attribute.ContainsKey(43))
        {
            wzxcAttribute[index].exp = data.attribute[43];
        }
        wzxcAttribute[index].addValue = Game.Data.GetWZXCAttributeConfigAddValue(wzxcAttribute[index].propID, wzxcAttribute[index].level);

        //邮件
        mails.Clear();
        if (data.mails != null)
        {
            for (int i = 0; i < data.mails.Count; i++)
            {
                mails.Add(data.mails[i]);
            }
        }

        //清空数据
        heros.Clear();
        // heros is emptied here as well, which removes the placeholder hero the constructor added
        // under key 1.
        mBackPack.Clear();
        horses.Clear();
        weapons.Clear();
        hallows.Clear();
        artifacts.Clear();
        // The rank props are recreated with amount 0. They only get an amount if the package
        // carries a matching prop.
        officePosition = new PropData();
        officePosition.propID = 5;
        officePosition.propType = (int)PropType.OfficePosition;
        officePosition.propAmount = 0;

        personTitle = new PropData();
        personTitle.propID = 6;
        personTitle.propType = (int)PropType.PersonTitle;
        personTitle.propAmount = 0;

        equips.Clear();
        equipsOn.Clear();
        // The equip slots are positions 1 to 5. A slot only takes an item whose attribute 2 names
        // an existing slot.
        equipsOn.Add(1, 0);
        equipsOn.Add(2, 0);
        equipsOn.Add(3, 0);
        equipsOn.Add(4, 0);
        equipsOn.Add(5, 0);
        // Props whose config lookup returns null are skipped entirely and land in no collection.
        if (data.package.props != null)
        {
            // Before this loop, heros, mBackPack, horses, weapons, hallows and artifacts are
            // cleared, so a second LoadData starts from empty collections.
            foreach (PropData one in data.package.props.Values)
            {
                int propID = one.propID;

                PropConfig pConfig = Game.Data.GetPropConfig(propID);
                if (pConfig != null)
                {
                    // The type is overwritten from config, so PropDataWithType and the notice
                    // scans can rely on propType matching the config.
                    one.propType = pConfig.type;

                    if (pConfig.type == (int)PropType.Hero)
                    {
                        // heros.Add expects each hero config ID once per package. A repeat throws
                        // ArgumentException.
                        HeroConfig hConfig = Game.Data.GetHeroConfig(pConfig.ID);
                        heros.Add(hConfig.ID, hConfig);
                        // Because the hero was just added to heros, GetHeroInfo treats it as owned
                        // and caches the info, which the indexer on the next line depends on.
                        GetHeroInfo(hConfig.ID);
                        // Attribute 1 is read without a check, so every hero prop must carry it,
                        // or a KeyNotFoundException follows.
                        heroInfos[hConfig.ID].state = one.attribute[1];
                    }
                    else if (pConfig.type == (int)PropType.Horse)
                    {
                        horses.Add(pConfig.ID, pConfig);
                    }
                    else if (pConfig.type == (int)PropType.Weapon)
                    {
                        weapons.Add(pConfig.ID, pConfig);
                    }
                    else if (pConfig.type == (int)PropType.Hallow)
                    {
                        hallows.Add(pConfig.ID, pConfig);
                    }
                    else if (pConfig.type == (int)PropType.Artifact)
                    {
                        // Artifacts are built from the stored level, and their bonus attribute
                        // comes from config for that level.
                        Artifact newArtifact = new Artifact();
                        newArtifact.propID = pConfig.ID;
                        // An artifact without a level attribute starts at level 1.
                        newArtifact.level = one.attribute.ContainsKey(1) ? one.attribute[1] : 1;
                        newArtifact.attribute = Game.Data.GetArtifactAttribute(newArtifact.propID, newArtifact.level);
                        artifacts.Add(newArtifact.propID, newArtifact);
                    }
                    else if (pConfig.type == (int)PropType.EquipmentWeapon || pConfig.type == (int)PropType.EquipmentHorse || pConfig.type == (int)PropType.EquipmentHallow || pConfig.type == (int)PropType.EquipmentArtifact)
                    {
                        // The equip is stored under its instance ID. Example: attribute 2 equal to
                        // 3 puts this ID into slot 3, while 0 or a value outside 1 to 5 leaves
                        // every slot untouched.
                        equips.Add(one.ID, one);
                        if (one.attribute.ContainsKey(2) && one.attribute[2] != 0 && equipsOn.ContainsKey(one.attribute[2]))
                        {
                            equipsOn[one.attribute[2]] = one.ID;
                        }
                    }
                    else if (pConfig.type == (int)PropType.PersonTitle)
                    {
                        // Only the amount and the previous amount are copied. The rank ID is
                        // resolved after the loop.
                        personTitle.propAmount = one.propAmount;
                        personTitle.lastNumber = one.lastNumber;
                    }
                    else if (pConfig.type == (int)PropType.OfficePosition)
                    {
                        officePosition.propAmount = one.propAmount;
                        officePosition.lastNumber = one.lastNumber;
                    }
                    else if (pConfig.type == (int)PropType.Title)
                    {
                        // Here title takes the propID regardless of amount, while PropReward sets
                        // it only for an amount above 0.
                        title = one.propID;
                    }
                    else
                    {
                        // Everything else goes to the backpack under its config ID. Two props with
                        // the same ID in one package would throw on Add.
                        mBackPack.Add(pConfig.ID, one);
                    }
                }
            }
        }

        // The office and title ranks come from the amounts gathered in the loop above, so they
        // must be resolved after it.
        officePosition.ID = Game.Data.GetOfficePosition(officePosition.propAmount);
        personTitle.ID = Game.Data.GetPersonTitle(personTitle.propAmount);
        // These logs show the rank IDs resolved just above.
        Debug.Log("官职: "+officePosition.ID);
        Debug.Log("爵位: "+personTitle.ID);

        mActivity.Clear();
        mActivityJoin.Clear();
        mActivityReward.Clear();
        // Every notice is recomputed once, after mails, battles, tasks, equips and the backpack
        // are all loaded.
        for (int i = (int)OtherNoticeType.Mail; i <= (int)OtherNoticeType.RoyalMission; i++)
        {
            // This walks every notice type from Mail up to RoyalMission. Each call also raises
            // OnOtherUpdate.
            OtherUpdate(i);
        }

        // Hero infos are rebuilt first. The weapon and horse sums skip the total, and the artifact
        // step then recomputes the total once with everything in place.
        HeroRecalculate(-1);
        WeaponAttributeRecalculate(false);
        HorseAttributeRecalculate(false);
        ArtifactAttributeRecalculate();
    }

    /// <summary>
    /// Rebuilds taskEvents from the server task list. Task IDs with no event config are dropped.
    /// The start ticker comes from the attribute keyed by the task ID, with 0 when it is missing.
    /// </summary>
    public void LoadTaskData(List<OneTaskData> tasks, Dictionary<int, int> attribute)
    {
        taskEvents.Clear();
        if (tasks != null)
        {
            for (int i = 0; i < tasks.Count; i++)
            {
                int taskID = tasks[i].ID;
                EventConfig eConfig = Game.Data.GetEventConfig(taskID);
                if (eConfig != null)
                {
                    GameEvent ga = new GameEvent(taskID, 0);
                    if (attribute.ContainsKey(taskID))
                    {
                        ga.TimeCost(attribute[taskID]);
                    }
                    else
                    {
                        ga.TimeCost(0);
                    }

                    // A leftAmount of -1 means no count, and the config's current amount is kept.
                    if (ga.maxAmount > 1 && tasks[i].leftAmount != -1)
                    {
                        ga.currentAmount = tasks[i].leftAmount;
                    }

                    // A rewardTimes of zero or below loads as 0. So a reward count of -1, which
                    // TaskUpdate treats as unlimited, never comes from this path.
                    ga.rewardAmount = 0;
                    if (tasks[i].rewardTimes > 0)
                    {
                        ga.rewardAmount = tasks[i].rewardTimes;
                    }
                    // A task with nothing left is finished, except for type2 2 and for type 2
                    // tasks that have already started.
                    if (tasks[i].leftAmount == 0)
                    {
                        ga.finishFlag = true;

                        if (eConfig.type2 == 2)
                        {
                            ga.finishFlag = false;
                        }
                        else if (eConfig.type == 2 && ga.startTicker != 0)
                        {
                            ga.finishFlag = false;
                        }
                    }

                    taskEvents.Add(ga);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds shopEvents the same way as tasks, with a ticker from the attribute keyed by shop
    /// ID. IDs without an event config are dropped.
    /// </summary>
    public void LoadShopData(List<OneTaskData> shops, Dictionary<int, int> attribute)
    {
        shopEvents.Clear();
        Debug.Log("LoadShopData: " + (shops==null ? " null" :shops.Count.ToString()));
        if (shops != null)
        {
            for (int i = 0; i < shops.Count; i++)
            {
                int shopID = shops[i].ID;
                Debug.Log("商城事件： "+ shopID);
                EventConfig eConfig = Game.Data.GetEventConfig(shopID);
                if (eConfig != null)
                {
                    GameEvent ga = new GameEvent(shopID, 0);
                    if (attribute.ContainsKey(shopID))
                    {
                        ga.TimeCost(attribute[shopID]);
                    }
                    else
                    {
                        ga.TimeCost(0);
                    }
                    // Unlike tasks, shops take the count when maxAmount is exactly 1.
                    if (ga.maxAmount >= 1 && shops[i].leftAmount != -1)
                    {
                        ga.currentAmount = shops[i].leftAmount;
                    }

                    // A rewardTimes of zero or below becomes 0 here, except for the two shops
                    // handled just below.
                    ga.rewardAmount = 0;
                    if (shops[i].rewardTimes > 0)
                    {
                        ga.rewardAmount = shops[i].rewardTimes;
                    }
                    // Shops 901 and 902 copy rewardTimes even when it is zero or negative.
                    if (shopID == 901 || shopID == 902)
                    {
                        ga.rewardAmount = shops[i].rewardTimes;
                    }

                    // An empty stock marks the shop finished, whatever its config type.
                    if (shops[i].leftAmount == 0)
                    {
                        ga.finishFlag = true;
                    }

                    shopEvents.Add(ga);
                }
            }
        }
    }

    /// <summary>
    /// A missing prop 8 counts as amount 0, so this is false until the backpack holds at least
    /// maxPhysical of it.
    /// </summary>
    public bool PhysicalFull()
    {
        return PropAmount(8) >= Game.Data.ExtraSet.maxPhysical;
    }

    /// <summary>
    /// One list instance is reused across calls. A reference taken from LastReward is emptied by
    /// the next PropReward.
    /// </summary>
    private List<PropData> lastReward = new List<PropData>();
    /// <summary>
    /// This applies a batch of granted props. The server path takes each propAmount as the new
    /// total and lastNumber as the old one. The local path takes lastNumber as the gain and adds
    /// it. It returns true when some item in the batch should be shown as obtained.
    /// </summary>
    public bool PropReward(List<PropData> props)
    {
        lastReward.Clear();//记录本次获得的个别道具

        // Props are handled in list order. Each prop both decides its own display entry and
        // applies its own state change.
        for (int i = 0; i < props.Count; i++)
        {
            PropConfig eConfig = Game.Data.GetPropConfig(props[i].propID);
            if (eConfig != null)
            {
                // The incoming PropData gets its type from config before anything else reads it.
                props[i].propType = eConfig.type;

                //通知界面层播放获得道具提示
                if(eConfig.type != 71 && eConfig.type != 72 && eConfig.type != (int)PropType.Title)
                {
                    // A prop counts as shown only when it grew. Server example: propAmount 3 with
                    // lastNumber 3 is not shown. Local example: lastNumber 0 is not shown.
                    if (!Main.Instance.localServer)
                    { 
                        // On the server a gain shows as propAmount above lastNumber. Example: 5
                        // after 3 is a gain of 2.
                        if (props[i].propAmount > props[i].lastNumber)
                        {
                            lastReward.Add(props[i]);
                        }
                    }
                    else
                    {
                        if(props[i].lastNumber>0)
                        {
                            lastReward.Add(props[i]);
                        }
                    }
                }
                

                //转化成角色数据
                if (eConfig.type == (int)PropType.Hero)
                {
                    // Heroes, horses and weapons are added even when the amount did not grow.
                    // Their New methods ignore an ID that is already present but still
                    // recalculate.
                    HeroNew(eConfig.ID);
                }
                else if (eConfig.type == (int)PropType.Horse)
                {                   
                    HorseNew(eConfig.ID);
                }
                else if (eConfig.type == (int)PropType.Weapon)
                {                    
                    WeaponNew(eConfig.ID);
                }
                else if (eConfig.type == (int)PropType.Hallow)
                {                    
                    HallowNew(eConfig.ID);                    
                }
                else if (eConfig.type == (int)PropType.EquipmentWeapon || eConfig.type == (int)PropType.EquipmentHorse || eConfig.type == (int)PropType.EquipmentHallow || eConfig.type == (int)PropType.EquipmentArtifact)
                {
                    // Equips are added only on a gain, and the incoming PropData object itself is
                    // what gets stored in equips.
                    if (!Main.Instance.localServer)
                    { 
                        if (props[i].propAmount > props[i].lastNumber)
                        {
                            EquipNew(props[i]);
                        }
                    }
                    else
                    {
                        if(props[i].lastNumber>0)
                        {
                            EquipNew(props[i]);
                        }
                    }
                }
                else if (eConfig.type == (int)PropType.Artifact)
                {
                    // Artifacts are added only on a gain, because ArtifactNew uses Dictionary.Add
                    // and throws for an ID it already holds.
                    if (!Main.Instance.localServer)
                    { 
                        if (props[i].propAmount > props[i].lastNumber)
                        {
                            ArtifactNew(eConfig.ID);
                        }
                    }
                    else
                    {
                        if (props[i].lastNumber>0)
                        {
                            ArtifactNew(eConfig.ID);
                        }
                    }
                }
                else if (eConfig.type == (int)PropType.FuXiao || eConfig.type == (int)PropType.BuZhuang || eConfig.type == (int)PropType.QiYuan || eConfig.type == (int)PropType.JianChuang)
                {
                    // The whole PropData is passed on. WZXCExperience ignores props other than 9
                    // to 12.
                    WZXCExperience(props[i]);
                }
                else if (eConfig.type == (int)PropType.OfficePosition)
                {
                    // Local example: an amount of 40 with a delta of 15 gives lastNumber 40 and
                    // propAmount 55. The rank ID is then looked up from 55.
                    if (Main.Instance.localServer)
                    {
                        officePosition.lastNumber = officePosition.propAmount;
                        officePosition.propAmount = officePosition.propAmount + props[i].lastNumber;
                    }
                    else
                    {
                        officePosition.propAmount = props[i].propAmount;
                        officePosition.lastNumber = props[i].lastNumber;
                    }
                    officePosition.ID = Game.Data.GetOfficePosition(officePosition.propAmount);
                }
                else if (eConfig.type == (int)PropType.PersonTitle)
                {
                    // This is the same bookkeeping as the office rank, applied to the title rank
                    // amounts.
                    if (Main.Instance.localServer)
                    {
                        personTitle.lastNumber = personTitle.propAmount;
                        personTitle.propAmount = personTitle.propAmount + props[i].lastNumber;
                    }
                    else
                    {
                        personTitle.propAmount = props[i].propAmount;
                        personTitle.lastNumber = props[i].lastNumber;
                    }
                    personTitle.ID = Game.Data.GetPersonTitle(personTitle.propAmount);
                }
                else if (eConfig.type == 71 || eConfig.type == 72)
                {
                }
                else if (eConfig.type == (int)PropType.Title)
                {
                    // A title with amount 0 clears title. A positive amount makes this prop the
                    // active title, and any earlier one is replaced.
                    title = 0;
                    if (props[i].propAmount > 0)
                    {
                        title = props[i].propID;
                    }
                    //称号改变后更新给界面层
                    if (OnPropUpdate != null)
                    {
                        OnPropUpdate(eConfig.type);
                    }
                }
                else
                {
                    // Backpack props take the absolute amount from the server. Locally, they add
                    // the delta.
                    if (mBackPack.ContainsKey(eConfig.ID))
                    {
                        if (!Main.Instance.localServer)
                        { 
                            mBackPack[eConfig.ID].propAmount = props[i].propAmount;
                            mBackPack[eConfig.ID].lastNumber = props[i].lastNumber;
                        }
                        else
                        {
                            // The local path keeps the old amount in lastNumber, then adds the
                            // delta.
                            mBackPack[eConfig.ID].lastNumber = mBackPack[eConfig.ID].propAmount;
                            mBackPack[eConfig.ID].propAmount = mBackPack[eConfig.ID].propAmount+props[i].lastNumber;
                        }
                    }
                    else
                    {
                        // Locally, a first grant stores the delta as the amount with lastNumber 0.
                        // Example: a delta of 6 gives 6 held, shown as a gain of 6.
                        PropData one = new PropData();
                        one.propID = props[i].propID;

                        if (!Main.Instance.localServer)
                        { 
                            one.propAmount = props[i].propAmount;
                            one.lastNumber = props[i].lastNumber;
                        }
                        else
                        {
                            one.propAmount = props[i].lastNumber;
                            one.lastNumber = 0;
                        }

                        one.propType = eConfig.type;
                        mBackPack.Add(one.propID, one);
                    }
                    // Props 1 to 4 and 13 raise OnPropUpdate with their prop ID, not their type.
                    if (eConfig.ID == 2 || eConfig.ID == 1 || eConfig.ID == 4 || eConfig.ID == 3 || eConfig.ID == 13)
                    {
                        if (OnPropUpdate != null)
                        {
                            OnPropUpdate(eConfig.ID);
                        }
                    }
                    if (eConfig.type == (int)PropType.HorsePiece || eConfig.type == (int)PropType.HeroPiece || eConfig.type == (int)PropType.WeaponPiece)
                    {
                        // A piece counts as added when its amount grew. Example: 7 after 4 gives
                        // true.
                        PieceReward(eConfig.ID, mBackPack[eConfig.ID].propAmount - mBackPack[eConfig.ID].lastNumber > 0 ? true : false);
                    }

                    // The logged gain is propAmount minus lastNumber after the update, which is
                    // the delta on both paths.
                    Debug.Log("获得 道具ID："+ eConfig.ID + " 数量："+ (mBackPack[eConfig.ID].propAmount - mBackPack[eConfig.ID].lastNumber));
                }
            }
        }

        // True means LastReward now has entries the interface should show.
        return lastReward.Count > 0 ? true : false;
    }

    public List<PropData> LastReward()
    {
        return lastReward;
    }

    /// <summary>
    /// Reads only the backpack, so heroes, equips and other routed props always report 0 here.
    /// </summary>
    public int PropAmount(int propID)
    {
        int amount = 0;
        if (mBackPack.ContainsKey(propID))
        {
            amount = mBackPack[propID].propAmount;
        }
        return amount;
    }

    /// <summary>
    /// Builds a fresh list on each call. Changing the list does not touch the backpack, but the
    /// PropData objects in it are the stored ones.
    /// </summary>
    public List<PropData> PropDataWithType(int propType)
    {
        List<PropData> mPropDatas = new List<PropData>(mBackPack.Values);
        return mPropDatas.FindAll(o => o.propType == propType);
    }

    /// <summary>
    /// PropReward raises this with a prop type for titles and with a prop ID for props 1 to 4 and
    /// 13, so the argument means different things by case.
    /// </summary>
    public delegate void PropUpdateEventHandler(int propID);
    public event PropUpdateEventHandler OnPropUpdate;

    /// <summary>
    /// Raised by EventUpdate and EventAmount after the event has been changed and EventNotice has
    /// run.
    /// </summary>
    public delegate void GameEventHandler(int eventID);
    public event GameEventHandler OnEventUpdate;

    /// <summary>
    /// Raised by OtherUpdate with the notice type, after the flag in otherNotice has been written.
    /// </summary>
    public delegate void GameNoticeHandler(int propID);
    public event GameNoticeHandler OnOtherUpdate;

    /// <summary>
    /// This rebuilds totalAddAttribute from the hero, weapon, horse and artifact sums plus the wzxc
    /// levels. Only keys seeded on first use are ever totalled, and every other key is dropped
    /// silently. The propType argument is not read.
    /// </summary>
    public void TotalAddAttributeRecalculate(int propType)
    {
        Debug.Log("TotalAddAttributeRecalculate");
        List<int> addKey = null;
        List<int> propChange = null;
        // The key set is built once as addKey + offset, for example 2000100 + 51 = 2000151. Any
        // new bonus key has to be added here, or it never reaches the totals.
        if (totalAddAttribute == null)
        {
            totalAddAttribute = new Dictionary<int, int>();

            // The first block seeds 4 base keys times 8 offsets, 32 keys in all. The second seeds
            // 4 times 3, 12 keys, for example 2000000 + 3 = 2000003. With the three fixed keys,
            // the total is 47 keys.
            propChange = new List<int> { 1, 2, 3, 4, 51, 52, 53, 54 };
            addKey = new List<int> { 2000100, 2000200, 2000300, 2000400 };

            for (int x = 0; x < addKey.Count; x++)
            {
                for (int y = 0; y < propChange.Count; y++)
                {
                    totalAddAttribute.Add(addKey[x] + propChange[y], 0);
                }
            }
            propChange.Clear();
            propChange = new List<int> { 1, 2, 3 };
            addKey = new List<int> { 2000000, 2000010, 2000020, 2000030 };
            for (int x = 0; x < addKey.Count; x++)
            {
                for (int y = 0; y < propChange.Count; y++)
                {
                    totalAddAttribute.Add(addKey[x] + propChange[y], 0);
                }
            }
            propChange.Clear();
            addKey.Clear();

            // These three keys stand alone, outside both offset patterns.
            totalAddAttribute.Add(4001901, 0);
            totalAddAttribute.Add(4001902, 0);
            totalAddAttribute.Add(4001202, 0);
        }

        // The keys are copied into a list because changing values while enumerating Keys directly
        // would invalidate the enumerator.
        addKey = new List<int>(totalAddAttribute.Keys);
        for (int i = 0; i < addKey.Count; i++)
        {
            // Every key came from the dictionary itself, so this check always passes. The effect
            // is to zero all totals before summing.
            if (totalAddAttribute.ContainsKey(addKey[i]))
            {
                totalAddAttribute[addKey[i]] = 0;
            }
        }

        addKey.Clear();
        // hallowAddAttribute and BuffAddAttribute are not summed here. Only these four sources and
        // the wzxc entries feed the totals.
        foreach (int k in heroAddAttribute.Keys)
        {
            if(totalAddAttribute.ContainsKey(k))
            { 
                totalAddAttribute[k] += heroAddAttribute[k];
            }
        }

        // The weapon, horse and artifact sums follow the same rule as heroes: only keys already
        // seeded are added.
        foreach (int k in weaponAddAttribute.Keys)
        {
            if (totalAddAttribute.ContainsKey(k))
            {
                totalAddAttribute[k] += weaponAddAttribute[k];
            }
        }

        foreach (int k in horseAddAttribute.Keys)
        {
            if (totalAddAttribute.ContainsKey(k))
            {
                totalAddAttribute[k] += horseAddAttribute[k];
            }
        }

        foreach (int k in artifactAddAttribute.Keys)
        {
            if (totalAddAttribute.ContainsKey(k))
            {
                totalAddAttribute[k] += artifactAddAttribute[k];
            }
        }

        //武装戏春属性
        for (int i = 0; i < wzxcAttribute.Count; i++)
        {
            // The wzxc keys 2000101, 2000201, 2000301 and 2000401 are among the seeded keys (base
            // + 1), so each wzxc addValue lands on offset 1 of its group.
            if (totalAddAttribute.ContainsKey(wzxcAttribute[i].addKey))
            {
                totalAddAttribute[wzxcAttribute[i].addKey] += wzxcAttribute[i].addValue;
            }
        }
    }

    //新获得 武器
    public void WeaponNew(int propID)
    {
        // The weapon config is added once, but the bonus is recomputed on every call, including
        // for a weapon already owned.
        Debug.Log("WeaponNew: "+propID);
        if (!weapons.ContainsKey(propID))
        {
            PropConfig config = Game.Data.GetPropConfig(propID);
            weapons.Add(propID, config);
        }

        WeaponAttributeRecalculate();
    }

    //重新计算武器属性
    public void WeaponAttributeRecalculate(bool recalculate=true)
    {
        // Sums each attribute key over all owned weapons. Example: two weapons with key 2000152 at
        // 5 and 3 give 8. LoadData passes false so the totals are computed only once at the end.
        weaponAddAttribute.Clear();
        foreach (PropConfig config in weapons.Values)
        {
            foreach (int addKey in config.attribute.Keys)
            {
                if (!weaponAddAttribute.ContainsKey(addKey))
                {
                    weaponAddAttribute.Add(addKey, 0);
                }

                weaponAddAttribute[addKey] += config.attribute[addKey];
            }
        }
        if (recalculate)
        { 
            TotalAddAttributeRecalculate((int)PropType.Weapon);
        }
    }

    //新获得 坐骑
    public void HorseNew(int propID)
    {
        // The horse config is added once, but the bonus is recomputed on every call, including for
        // a horse already owned.
        Debug.Log("HorseNew: "+propID);
        if (!horses.ContainsKey(propID))
        {
            PropConfig config = Game.Data.GetPropConfig(propID);
            horses.Add(propID, config);
        }

        HorseAttributeRecalculate();
    }

    //重新计算坐骑属性
    public void HorseAttributeRecalculate(bool recalculate=true)
    {
        // Same summing as weapons, over every owned horse config. The false argument skips the
        // total rebuild.
        horseAddAttribute.Clear();
        foreach (PropConfig config in horses.Values)
        {
            foreach (int addKey in config.attribute.Keys)
            {
                if (!horseAddAttribute.ContainsKey(addKey))
                {
                    horseAddAttribute.Add(addKey, 0);
                }

                horseAddAttribute[addKey] += config.attribute[addKey];
            }
        }
        if (recalculate)
        { 
            TotalAddAttributeRecalculate((int)PropType.Horse);
        }
    }

    //新获得 法宝
    public void HallowNew(int propID)
    {
        // Only adds to hallows. No bonus dictionary or total is rebuilt, so a new hallow changes
        // no attribute here.
        PropConfig config = Game.Data.GetPropConfig(propID);
        if (config != null && !hallows.ContainsKey(config.ID))
        {
            hallows.Add(config.ID, config);
        }
    }

    //获得奇书等级
    public int ArtifactLevel(int propID)
    {
        // A missing artifact reads as level 0, while owned artifacts start at level 1.
        if (artifacts.ContainsKey(propID))
        {
            return artifacts[propID].level;
        }
        return 0;
    }

    //获得奇书
    public void ArtifactNew(int propID)
    {
        // Every new artifact starts at level 1 with the config attribute for that level.
        // Dictionary.Add requires that the ID is not present yet.
        Debug.Log("ArtifactNew: "+propID);
        Artifact one = new Artifact();
        one.propID = propID;
        one.level = 1;
        one.attribute = Game.Data.GetArtifactAttribute(one.propID, one.level);
        artifacts.Add(one.propID, one);

        ArtifactAttributeRecalculate();
    }

    //重生 奇书
    public void ArtifactReset(int propID)
    {
        // A reset keeps the artifact but returns it to level 1. The totals are rebuilt even when
        // the ID is missing.
        Debug.Log("ArtifactReset: "+propID);
        if (artifacts.ContainsKey(propID))
        {
            artifacts[propID].level = 1;
            artifacts[propID].attribute = Game.Data.GetArtifactAttribute(propID, artifacts[propID].level);
        }
        ArtifactAttributeRecalculate();
    }

    //删除 奇书
    public void ArtifactRemove(int propID)
    {
        // After removal, the recalculation drops this artifact's bonus from the totals.
        Debug.Log("ArtifactRemove: "+propID);
        if (artifacts.ContainsKey(propID))
        {
            artifacts.Remove(propID);                 
        }
        ArtifactAttributeRecalculate();
    }

    //升级 奇书
    public void ArtifactUpgrade(int propID)
    {
        // Raises the level by one, for example 3 to 4, and reloads the attribute for the new
        // level. There is no upper bound here, so the config lookup decides what a level past the
        // top returns.
        if (artifacts.ContainsKey(propID))
        {
            artifacts[propID].level++;
            artifacts[propID].attribute = Game.Data.GetArtifactAttribute(propID, artifacts[propID].level);
        }
        ArtifactAttributeRecalculate();
    }

    //重新计算奇书总属性
    public void ArtifactAttributeRecalculate(bool recalculate=true)
    {
        // Sums the level-specific attribute stored on each artifact, not the prop config
        // attribute.
        artifactAddAttribute.Clear();
        foreach (Artifact one in artifacts.Values)
        {
            foreach (int addKey in one.attribute.Keys)
            {
                if (!artifactAddAttribute.ContainsKey(addKey))
                {
                    artifactAddAttribute.Add(addKey, 0);
                }

                artifactAddAttribute[addKey] += one.attribute[addKey];
            }
        }
        if(recalculate)
        {
            TotalAddAttributeRecalculate((int)PropType.Artifact);
        }
    }

    //获得 装备
    public void EquipNew(PropData equip)
    {
        // An equip whose instance ID is already present is ignored and raises no notice.
        if (!equips.ContainsKey(equip.ID))
        {
            // EquipView is called after the Add, so it finds the entry and raises the new-item
            // notice.
            equips.Add(equip.ID, equip);
            EquipView(equip.ID, true);
        }
    }

    /// <summary>
    /// Only the equips entry goes. A slot in equipsOn that holds this ID keeps it.
    /// </summary>
    public void EquipDelete(int equipID)
    {
        if (equips.ContainsKey(equipID))
        {
            equips.Remove(equipID);
        }
    }

    //获得指定的装备数量
    public int EquipAmount(int propID)
    {
        // Counts equip instances by propID. Example: three copies of prop 500 give 3.
        int sum = 0;
        foreach (PropData p in equips.Values)
        {
            if (p.propID == propID)
            {
                sum++;
            }
        }
        return sum;
    }

    /// <summary>
    /// The slot comes from the config's position. The previous occupant is replaced in equipsOn but
    /// stays in equips.
    /// </summary>
    public void EquipChange(int equipID)
    {
        if (equips.ContainsKey(equipID))
        {
            PropConfig pConfig = Game.Data.GetPropConfig(equips[equipID].propID);
            // GetPropConfig must return a config, or pConfig.position throws. The equip only goes
            // on when its position is one of the five slots.
            if (equipsOn.ContainsKey(pConfig.position))
            {
                equipsOn[pConfig.position] = equipID;
            }
        }
    }

    //侠客 列表
    public List<int> HeroList()
    {
        // Returns a copy of the owned hero IDs, so callers can change it freely.
        List<int> list = new List<int>();
        foreach (int k in heros.Keys)
        {
            list.Add(k);
        }
        return list;
    }

    //新获得 侠客
    public void HeroNew(int heroID)
    {
        // Each call to GetHeroConfig sets newItem on the object it returns, and that object is
        // stored as the hero entry.
        if (!heros.ContainsKey(heroID))
        {
            // The recalculation below runs for owned heroes too, which rebuilds that hero's cached
            // info.
            HeroConfig config = Game.Data.GetHeroConfig(heroID);
            config.newItem = true;
            heros.Add(heroID, config);
        }
        HeroRecalculate(heroID);
    }

    //侠客状态
    public void HeroState(int heroID, int state)
    {
        // Unowned or uncached heroes are ignored, so the state is only kept for heroes in
        // heroInfos.
        if ( heroInfos.ContainsKey(heroID) && heroInfos[heroID].own)
        {
            heroInfos[heroID].state = state;
        }
    }

    //重新计算侠客
    public void HeroRecalculate(int heroID)
    {
        // An ID of -1 rebuilds the info for every hero. Any other ID drops and rebuilds only that
        // hero's info. Either way, the hero bonus sums over all owned heroes.
        if (heroID == -1)
        {
            // After clearing, each owned hero is rebuilt through GetHeroInfo, which puts it back
            // in the cache.
            Debug.Log("所有侠客属性被清除！");
            heroInfos.Clear();
            foreach (int k in heros.Keys)
            {
                GetHeroInfo(k);
            }
        }
        else
        {
            if (heroInfos.ContainsKey(heroID))
            {
                Debug.Log("侠客属性被清除： "+heroID);
                heroInfos.Remove(heroID);
            }
            GetHeroInfo(heroID);
        }

        // The hero bonus sums the HeroConfig attributes in heros, not the HeroInfo copies that
        // HeroAttribute rewrites.
        heroAddAttribute.Clear();
        foreach (HeroConfig config in heros.Values)
        {
            foreach (int addKey in config.attribute.Keys)
            {
                if (!heroAddAttribute.ContainsKey(addKey))
                {
                    heroAddAttribute.Add(addKey, 0);
                }

                heroAddAttribute[addKey] += config.attribute[addKey];
            }
        }

        TotalAddAttributeRecalculate((int)PropType.Hero);
    }

    //计算侠客属性
    public void HeroAttribute(int heroID = -1)
    {
        // This only rewrites the attributes of owned heroes. It reads totalAddAttribute, so the
        // totals must be recalculated before it is called, or heroes get stale bonuses.
        foreach (HeroInfo config in heroInfos.Values)
        {
            // An ID of -1 processes every cached hero. Any other ID processes only that hero.
            if (heroID == -1 || config.ID == heroID)
            {
                if (config.own)
                {
                    // Each base key yields one output key. For 2000100 the inputs are 2000102,
                    // 2000152, 2000153 and 2000103, and the result goes to 2000102.
                    List<int> addKey = new List<int> { 2000100, 2000200, 2000300, 2000400 };
                    // The first offset is read from the hero's own config as the base value. The
                    // other three are read from the summed totals, as two percent bonuses and one
                    // flat bonus, in the order the formula below expects.
                    List<int> staticPro = new List<int> { 2, 52, 53, 3 };

                    for (int i = 0; i < addKey.Count; i++)
                    {
                        // A key that is missing contributes 0. A missing base therefore gives just
                        // the flat bonus, since 0 times anything is 0.
                        List<int> proValue = new List<int>();
                        for (int j = 0; j < staticPro.Count; j++)
                        {
                            int key = addKey[i] + staticPro[j];
                            proValue.Add(0);

                            if (j == 0)
                            {
                                if (config.config.attribute.ContainsKey(key))
                                {
                                    proValue[j] = config.config.attribute[key];
                                }
                            }
                            else
                            {
                                if (totalAddAttribute.ContainsKey(key))
                                {
                                    proValue[j] = totalAddAttribute[key];
                                }
                            }
                        }

                        // The result is written under the base key (offset 2), so the copy in
                        // config.attribute, not the config itself, receives the final value.
                        int propID = addKey[i] + staticPro[0];
                        // The final value is base * (1 + pct1/100 + pct2/100) + flat, truncated
                        // toward zero. Example: a base of 100 with 10 and 5 percent bonuses plus a
                        // flat 7 gives (int)(100*1.15)+7 = 122.
                        int val = (int)(proValue[0] * (1 + proValue[1] / 100f + proValue[2] / 100f)) + proValue[3];

                        if (config.attribute.ContainsKey(propID))
                        {
                            config.attribute.Remove(propID);
                        }
                        config.attribute.Add(propID, val);
                    }
                }
            }
        }
    }

    /// <summary>
    /// This returns the cached info for an owned hero. For a hero not owned it makes a fresh info
    /// on every call and never caches it. The camp is 1 for the player's camp, 0 for a neutral hero
    /// and -1 otherwise.
    /// </summary>
    public HeroInfo GetHeroInfo(int heroID)
    {
        // Ownership means presence in heros, so a hero removed from heros gets a fresh, uncached
        // info on its next lookup.
        bool own = false;
        if (heros.ContainsKey(heroID))
        {
            own = true;
        }

        if (own && heroInfos.ContainsKey(heroID))
        {
            return heroInfos[heroID];
        }

        // Both config lookups must succeed. A null pConfig would throw when its camp is read.
        HeroInfo info = Game.Data.GetHeroInfo(heroID, 0);
        PropConfig pConfig = Game.Data.GetPropConfig(heroID);
        info.own = own;
        // Example: with a player camp of 2, a hero in camp 2 gives 1, camp 0 gives 0 and camp 3
        // gives -1.
        if (pConfig.camp == camp)
        {
            info.camp = 1;
        }
        else if (pConfig.camp == 0)
        {
            info.camp = 0;
        }
        else
        {
            info.camp = -1;
        }

        if (own)
        {
            // Owned heroes get their own copy of the config attributes, so HeroAttribute can
            // overwrite the copy without touching the config.
            info.attribute = new Dictionary<int, int>();
            foreach (int k in pConfig.attribute.Keys)
            {
                info.attribute.Add(k, pConfig.attribute[k]);
            }
        }

        // Only owned heroes are stored, so repeated calls for an unowned hero each build a new
        // info.
        if (own && !heroInfos.ContainsKey(heroID))
        {
            heroInfos.Add(heroID, info);
        }
        return info;
    }

    //武装戏春
    public void WZXCExperience(PropData prop)
    {
        // Props other than 9 to 12 are not in wzxcAttribute and are ignored.
        int index = wzxcAttribute.FindIndex(o => o.propID == prop.propID);
        if (index != -1)
        {
            // The prop amount replaces exp as a total; it is not added. This only reports that the
            // next level is reachable, through the callback, and never changes the level itself.
            wzxcAttribute[index].exp = prop.propAmount;
            // The next level's config sets the exp threshold. A null config, as at the top level,
            // means no callback.
            WZXCAttributeConfig eConfig = Game.Data.GetWZXCAttributeConfig(prop.propID, wzxcAttribute[index].level + 1);
            if (eConfig != null && wzxcAttribute[index].exp >= eConfig.exp)
            {
                if (wzxcLevelUpCallback != null)
                {
                    wzxcLevelUpCallback(new ArrayList { prop.propID, wzxcAttribute[index].level });
                }
            }
        }
    }

    //游戏事件
    public void EventUpdate(int eventID, int ticker, int keyID=0, int amount = 0)
    {
        // Unknown IDs are logged under their UserAttribute name and change nothing.
        int index = gameEvents.FindIndex(o => o.eventID == eventID);
        if (index == -1)
        {
            Debug.LogError("找不到事件： " + (UserAttribute)eventID);
            return;
        }

        // A non-zero keyID replaces the event object, which drops its current count and request
        // flag.
        if (keyID != 0)
        {
            gameEvents[index] = new GameEvent(eventID, keyID);
        }
        // The ticker is applied to either the replacement object or the existing one.
        gameEvents[index].TimeCost(ticker);
        
        // The amount is a change added to the current count, and only for events with maxAmount
        // above 1.
        if (amount != 0 && gameEvents[index].maxAmount > 1)
        {
            // Example: a count of 3 with an amount of -1 gives 2.
            gameEvents[index].currentAmount = gameEvents[index].currentAmount + amount;
        }

        // Clearing requestFlag marks the event as answered after the update.
        gameEvents[index].requestFlag = false;

        EventNotice(eventID);

        if (OnEventUpdate != null)
        {
            OnEventUpdate(eventID);
        }
    }

    //游戏事件
    public void EventAmount(int eventID, int amount)
    {
        // Unknown IDs are logged under their UserAttribute name and change nothing.
        int index = gameEvents.FindIndex(o => o.eventID == eventID);
        if (index == -1)
        {
            Debug.LogError("找不到事件： " + (UserAttribute)eventID);
            return;
        }
        
        if (amount != 0 && gameEvents[index].maxAmount > 1)
        {
            // Here the amount replaces the count. An amount of zero leaves the count unchanged.
            gameEvents[index].currentAmount = amount;
        }

        EventNotice(eventID);

        if (OnEventUpdate != null)
        {
            OnEventUpdate(eventID);
        }
    }

    /// <summary>
    /// Example: a stored 600 seconds with 120 seconds since login gives 720.
    /// </summary>
    public int OnlineTimeToday()
    {
        // Today's online time is the server's stored seconds plus the seconds since login.
        return onlineTicker + (int)(Tools.Now()-onlineTime).TotalSeconds;
    }

    /// <summary>
    /// Returns whether an event should show a notice. An unknown ID returns false, and so does any
    /// event type outside the switch below.
    /// </summary>
    public bool EventNotice(int eventID)
    {
        int index = gameEvents.FindIndex(o => o.eventID == eventID);
        if (index == -1)
        {
            return false;
        }

        bool notice = false;
        DateTime now = Tools.Now();
        UserAttribute attribute = (UserAttribute)eventID;
        switch (attribute)
        {
            case UserAttribute.TimeCrime:
            case UserAttribute.TimeAdmire:
                // These events notify once they have started and now is past the refresh time.
                if (gameEvents[index].startTicker != 0 && now > Tools.GetTime(gameEvents[index].refreshTime.ToString()))
                {
                    notice = true;
                }
                break;
            case UserAttribute.TimeProceeding:
            case UserAttribute.TimeDiscover:
            case UserAttribute.TimeExpedite:
                // These notify whenever any uses are left.
                if (gameEvents[index].currentAmount > 0)
                {
                    notice = true;
                }
                break;
            case UserAttribute.TimeLottery:
            case UserAttribute.TimeEmploye:
            case UserAttribute.TimeTraining:
            case UserAttribute.TimeDailySign:
            case UserAttribute.TimeSalary:
                // These notify if never started, or if they started on an earlier calendar date.
                // Example: started yesterday at 23:00 and checked today at 01:00 gives true.
                if (gameEvents[index].startTicker == 0)
                {
                    notice = true;
                }
                else if (gameEvents[index].startTime.Date != now.Date && gameEvents[index].startTime < now)
                {
                    notice = true;
                }
                break;
            case UserAttribute.TimeEnd://后台事件
                // This one needs a full 24 hours since its start, not a new date. Example: started
                // 20 hours ago gives false.
                if (gameEvents[index].startTicker == 0)
                {
                    notice = true;
                }
                else if ((now-gameEvents[index].startTime).TotalDays >= 1 )
                {
                    notice = true;
                }
                break;
        }

        return notice;        
    }

    //通知
    public void OtherUpdate(int type)
    {
        // Recomputes one notice flag from scratch. Each case stops at the first item that
        // qualifies, and types outside the switch write false.
        bool notice = false;

        OtherNoticeType nType = (OtherNoticeType)type;
        switch (nType)
        {
            case OtherNoticeType.Mail:
                for (int i = 0; i < mails.Count; i++)
                {
                    // A mail notifies if it is unread, or if it carries props that have not been
                    // claimed.
                    if (mails[i].readed == 0)
                    {
                        notice = true;
                        break;
                    }
                    if (mails[i].props != null && mails[i].rewarded == 0)
                    {
                        notice = true;
                        break;
                    }
                }
                break;
            case OtherNoticeType.Hero:
                foreach (PropData p in mBackPack.Values)
                {
                    if (p.propType == (int)PropType.HeroPiece)
                    {
                        // Every hero piece must have an unlock cost config, or uConfig is null and
                        // this throws.
                        UnlockCostConfig uConfig = Game.Data.GetUnlockCostByFromID(p.propID);
                        if (p.propAmount >= uConfig.propAmount)
                        {
                            notice = true;
                            break;
                        }
                    }
                }
                break;
            case OtherNoticeType.Weapon:
                foreach (PropData p in mBackPack.Values)
                {
                    if (p.propType == (int)PropType.WeaponPiece)
                    {
                        UnlockCostConfig uConfig = Game.Data.GetUnlockCostByFromID(p.propID);
                        if (p.propAmount >= uConfig.propAmount)
                        {
                            notice = true;
                            break;
                        }
                    }
                }
                break;
            case OtherNoticeType.Horse:
                foreach (PropData p in mBackPack.Values)
                {
                    if (p.propType == (int)PropType.HorsePiece)
                    {
                        UnlockCostConfig uConfig = Game.Data.GetUnlockCostByFromID(p.propID);
                        if (p.propAmount >= uConfig.propAmount)
                        {
                            notice = true;
                            break;
                        }
                    }
                }
                break;
            case OtherNoticeType.Equipment:
                // Any equip still flagged newItem keeps the equipment notice on.
                foreach (PropData equip in equips.Values)
                {
                    if (equip.newItem)
                    {
                        notice = true;
                        break;
                    }
                }
                break;
            case OtherNoticeType.Battle:
                foreach (BattleData battle in battles)
                {
                    if (battle.newItem)
                    {
                        notice = true;
                        break;
                    }
                }
                break;
            case OtherNoticeType.NormalTask:
                foreach (GameEvent gevent in taskEvents)
                {
                    // This reads gevent.config, so each task event must have a config.
                    if (gevent.config.type2 == 0 && !gevent.finishFlag)
                    {
                        notice = true;
                        break;
                    }
                }
                break;
            case OtherNoticeType.RoyalMission:
                foreach (GameEvent gevent in taskEvents)
                {
                    if (gevent.config.type2 == 1 && !gevent.finishFlag)
                    {
                        notice = true;
                        break;
                    }
                }
                break;
        }

        // The indexer adds the key if it is missing, so a type outside the constructor's range
        // still gets an entry.
        otherNotice[type] = notice;
        if (OnOtherUpdate != null)
        {
            OnOtherUpdate(type);
        }
    }

    /// <summary>
    /// An unknown type reads as false.
    /// </summary>
    public bool OtherNotice(int type)
    {
        if (otherNotice.ContainsKey(type) && otherNotice[type])
        {
            return true;
        }
        return false;
    }

    //碎片合成
    public void PieceReward(int propID, bool add)
    {
        Debug.Log("PieceReward: "+propID+" "+ add);
        if (mBackPack.ContainsKey(propID))
        {
            PropData prop = mBackPack[propID];
            // A piece that grew but is still below its unlock cost skips the notice refresh.
            if (add && prop.propAmount >= Game.Data.GetUnlockCostByFromID(prop.propID).propAmount)
            {
                add = false;
            }

            // Traced: with a cost of 30, add true and an amount of 30, add flips to false and the
            // notice refreshes. An amount of 20 stays true and returns. add false always
            // refreshes.
            if (!add)
            {
                PropType pType = (PropType)(prop.propType);

                switch (pType)
                {
                    case PropType.HorsePiece:
                        OtherUpdate((int)OtherNoticeType.Horse);
                        break;
                    case PropType.HeroPiece:
                        OtherUpdate((int)OtherNoticeType.Hero);
                        break;
                    case PropType.WeaponPiece:
                        OtherUpdate((int)OtherNoticeType.Weapon);
                        break;
                }
            }
        }
    }

    //查看邮件
    public void MailView(int mailID, bool read)
    {
        // read true marks a mail read. read false marks its props claimed. The notice refreshes
        // only when a flag really changes.
        int index = mails.FindIndex(o => o.ID == mailID);
        if (index != -1)
        {
            if (read)
            {
                if (mails[index].readed == 0)
                {
                    mails[index].readed = 1;
                    OtherUpdate((int)OtherNoticeType.Mail);
                }
            }
            else
            {
                if (mails[index].rewarded == 0 && mails[index].props != null)
                {
                    mails[index].rewarded = 1;
                    OtherUpdate((int)OtherNoticeType.Mail);
                }
            }
        }
    }

    //查看装备
    public void EquipView(int equipID, bool add)
    {
        // add always sets newItem and refreshes. Clearing refreshes only when the flag was set.
        if (equips.ContainsKey(equipID))
        {
            if (add)
            {
                equips[equipID].newItem = true;
                OtherUpdate((int)OtherNoticeType.Equipment);
            }
            else
            {
                if (equips[equipID].newItem)
                {
                    equips[equipID].newItem = false;
                    OtherUpdate((int)OtherNoticeType.Equipment);
                }
            }
        }
    }

    //查看战斗
    public void BattleViewed(int battleID, bool add)
    {
        // Same rule as EquipView, applied to battles found by ID.
        int index = battles.FindIndex(o => o.ID == battleID);
        if (index != -1)
        {
            if (add)
            {
                battles[index].newItem = true;
                OtherUpdate((int)OtherNoticeType.Battle);
            }
            else
            {
                if (battles[index].newItem)
                {
                    battles[index].newItem = false;
                    OtherUpdate((int)OtherNoticeType.Battle);
                }
            }
        }
    }

    public List<int> DoingTaskList()
    {
        return new List<int>();
    }

    public OneTaskData FindTask(int taskID)
    {        
        return null;
    }

    
    /// <summary>
    /// Builds a task event like LoadTaskData, but with a ticker of 0 and without the type2 2
    /// exception to finishing.
    /// </summary>
    public void TaskNew(OneTaskData task)
    {
        int taskID = task.ID;
        EventConfig eConfig = Game.Data.GetEventConfig(taskID);
        if (eConfig != null)
        {
            GameEvent ga = new GameEvent(taskID, 0);
            ga.TimeCost(0);
            if (ga.maxAmount > 1 && task.leftAmount != -1)
            {
                ga.currentAmount = task.leftAmount;
            }

            ga.rewardAmount = 0;
            if (task.rewardTimes > 0)
            {
                ga.rewardAmount = task.rewardTimes;
            }
            if (task.leftAmount == 0)
            {
                ga.finishFlag = true;
                if (eConfig.type == 2 && ga.startTicker != 0)
                {
                    ga.finishFlag = false;
                }
            }

            taskEvents.Add(ga);
        }
    }

    //更改任务的奖励次数
    public void TaskRewardUpdate(int connectID, int amount, int taskID)
    {
        // Example: with an amount of -1, a linked task with rewardAmount 3 drops to 2, while
        // linked tasks at -1 stay unlimited.
        for (int i = 0; i < taskEvents.Count; i++)
        {
            // Other tasks with the same connectID share a reward count. The finished task itself
            // is skipped, because it was already decremented.
            if (taskEvents[i].connectID == connectID && taskEvents[i].eventID != taskID && taskEvents[i].rewardAmount != -1)
            {
                //同种任务奖励次数 不是-1 都加数量
                taskEvents[i].rewardAmount = taskEvents[i].rewardAmount + amount;
            }
        }
    }

    public void TaskUpdate(int taskID, int operater, int ticker)
    {
        // Unknown task IDs are ignored. operater is read as a UISubID, and only TaskStart and
        // TaskEnd act.
        int index = taskEvents.FindIndex(o => o.eventID == taskID);
        if (index != -1)
        {
            UISubID subID = (UISubID)operater;
            switch (subID)
            {
                case UISubID.TaskStart:
                    taskEvents[index].TimeCost(ticker);
                    break;
                case UISubID.TaskEnd:
                    taskEvents[index].TimeCost(ticker);
                    // A reward count of -1 means unlimited and is never decremented.
                    if (taskEvents[index].rewardAmount != -1)
                    {
                        taskEvents[index].rewardAmount--;
                    } 

                    bool zhuXian = false;

                    // Multi-count tasks finish when the count reaches 0. Single tasks finish at
                    // once, except for type2 2, which repeats.
                    if (taskEvents[index].maxAmount > 1)
                    {
                        // Example: a count of 1 drops to 0 and finishes the task. A count already
                        // at 0 goes to -1 and never finishes here.
                        taskEvents[index].currentAmount--;
                        if (taskEvents[index].currentAmount == 0)
                        {
                            zhuXian = true;
                            taskEvents[index].finishFlag = true;
                        }
                    }
                    else
                    {
                        if (taskEvents[index].config.type2 != 2)
                        {
                            zhuXian = true;
                            taskEvents[index].finishFlag = true;
                        }
                    }

                    if (zhuXian)
                    {
                        // type2 0 refreshes the normal task notice and 1 the royal mission notice.
                        // Other type2 values refresh nothing.
                        if (taskEvents[index].config.type2 == 0)
                        {
                            OtherUpdate((int)OtherNoticeType.NormalTask);
                        }
                        else if (taskEvents[index].config.type2 == 1)
                        {
                            OtherUpdate((int)OtherNoticeType.RoyalMission);
                        }
                    }

                    // connectID 0 means the task is not linked, so no shared counts change.
                    if (taskEvents[index].connectID != 0)
                    {
                        TaskRewardUpdate(taskEvents[index].connectID, -1, taskID);
                    }

                    break;
            }
        }
    }

    public void CheckTask()
    {

    }

    public List<int> TaskRewardList()
    {
        return new List<int>();
    }

    public void ShopUpdate(int shopID, int operater, int amount)
    {
        // Unknown shop IDs are ignored.
        int index = shopEvents.FindIndex(o => o.eventID == shopID);
        if (index != -1)
        {
            UISubID subID = (UISubID)operater;
            switch (subID)
            {
                case UISubID.ShopData:
                    // Setting the reward count also reopens the shop.
                    shopEvents[index].rewardAmount = amount;
                    shopEvents[index].finishFlag = false;
                    break;
                case UISubID.ShopBuy:
                    // Shop 902 never uses up its reward count on a purchase.
                    if (shopEvents[index].rewardAmount != -1 && shopID != 902)
                    {
                        shopEvents[index].rewardAmount--;
                    }

                    if (shopEvents[index].maxAmount >= 1)
                    {
                        // The amount is added as signed, so purchases are expected to send a
                        // negative number. The shop finishes only when the count hits exactly 0.
                        shopEvents[index].currentAmount += amount;
                        // Example: a stock of 2 with an amount of -1 gives 1, then 0, which
                        // finishes the shop.
                        if (shopEvents[index].currentAmount == 0)
                        {
                            shopEvents[index].finishFlag = true;
                        }
                    }
                    else
                    {
                        // A shop with maxAmount below 1 finishes on its first purchase.
                        shopEvents[index].finishFlag = true;
                    }
                    break;
                default:
                    // Any other operater value is taken as the new start ticker.
                    shopEvents[index].TimeCost(operater);
                    break;
            }
        }
    }

    #region Activity

    /// <summary>
    /// Lists activities whose done time is still 0.
    /// </summary>
    public List<int> DoingActivityList()
    {
        List<int> activitys = new List<int>();
        foreach (ActivityData activity in mActivity.Values)
        {
            if (activity.done == 0)
            {
                activitys.Add(activity.ID);
            }
        }
        return activitys;
    }


    /// <summary>
    /// Returns null for an unknown ID.
    /// </summary>
    public ActivityData FindActivity(int activityID)
    {
        if (mActivity.ContainsKey(activityID))
        {
            return mActivity[activityID];
        }
        return null;
    }

    /// <summary>
    /// Returns a copy of the joined activity IDs.
    /// </summary>
    public List<int> ActivityUnlockList()
    {
        return new List<int>(mActivityJoin.Keys);
    }

    /// <summary>
    /// Returns null for an unknown ID.
    /// </summary>
    public OneTaskData FindActivityUnlock(int activityID)
    {
        if (mActivityJoin.ContainsKey(activityID))
        {
            return mActivityJoin[activityID];
        }
        return null;
    }

    public void NewJoinActivity(OneTaskData activity)
    {
        // Add throws if the ID is already present, so remove the old entry first.
        mActivityJoin.Add(activity.ID, activity);
    }

    /// <summary>
    /// An unknown ID is ignored.
    /// </summary>
    public void RemoveJoinActivity(int activityID)
    {
        if (mActivityJoin.ContainsKey(activityID))
        {
            mActivityJoin.Remove(activityID);
        }
    }

    /// <summary>
    /// Returns a copy of the reward IDs.
    /// </summary>
    public List<int> ActivityRewardList()
    {
        return new List<int>(mActivityReward.Keys);
    }

    /// <summary>
    /// Returns null for an unknown ID.
    /// </summary>
    public OneTaskData FindActivityReward(int rewardID)
    {
        if (mActivityReward.ContainsKey(rewardID))
        {
            return mActivityReward[rewardID];
        }
        return null;
    }

    /// <summary>
    /// Dictionary.Add throws for a rewardID already present, so RemoveRewardActivity must run
    /// first.
    /// </summary>
    public void NewActivityReward(OneTaskData activity)
    {
        mActivityReward.Add(activity.ID, activity);
    }

    /// <summary>
    /// An unknown ID is ignored.
    /// </summary>
    public void RemoveRewardActivity(int activityID)
    {
        if (mActivityReward.ContainsKey(activityID))
        {
            mActivityReward.Remove(activityID);
        }
    }

    /// <summary>
    /// The activity config must exist, or reading activityType throws. Unlike the other overload,
    /// this uses Add, so an existing ID throws. rewardGroup is left unset here.
    /// </summary>
    public void NewActivity(int activityID)
    {
        ActivitySettingConfig config = Game.Data.GetActivitySettingConfig(activityID);
        ActivityData activity = new ActivityData();
        activity.ID = activityID;
        activity.type = (int)config.activityType;
        activity.rewardedIDs = new List<int>();
        activity.done = 0;
        activity.joinTime = 0;
        mActivity.Add(activity.ID, activity);
    }

    /// <summary>
    /// 新活动
    /// </summary>
    public void NewActivity(ActivityData activity)
    {
        // Replaces any activity with the same ID.
        if (mActivity.ContainsKey(activity.ID))
        {
            mActivity.Remove(activity.ID);
        }
        mActivity.Add(activity.ID, activity);
    }

    /// <summary>
    /// Stamps the matching reward group with the current time and records the ID. The ID is
    /// recorded even when no group matches, or when it is already listed.
    /// </summary>
    public void ActivityReward(int activityID, int rewardID)
    {
        if (mActivity.ContainsKey(activityID))
        {
            ActivityData activity = mActivity[activityID];
            RewardGroup groups = activity.rewardGroup.Find(o => o.ID == rewardID);
            if (groups != null)
            {
                groups.complete = Tools.GetIntTime(Tools.Now());
            }
            activity.rewardedIDs.Add(rewardID);
            // The activity is done once no reward group has a zero completion time.
            groups = activity.rewardGroup.Find(o => o.complete == 0);
            // Example: groups completed at 0 and 500. Rewarding the first stamps it, none stays at
            // 0, and done is set to the current time.
            if (groups == null)
            {
                activity.done = Tools.GetIntTime(Tools.Now());
            }
        }
    }

    /// <summary>
    /// An unknown activity ID is ignored. completeTicker becomes done, so the activity leaves
    /// DoingActivityList unless it is 0.
    /// </summary>
    public void ActivityComplete(int activityID, int completeTicker)
    {
        if (mActivity.ContainsKey(activityID))
        {
            // After this, rewardGroup is null, so ActivityReward would throw on this activity.
            mActivity[activityID].rewardGroup = null;
            mActivity[activityID].done = completeTicker;
        }
    }
    #endregion
}
