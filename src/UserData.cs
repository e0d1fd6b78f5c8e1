/*
 * Defines the protobuf-net contracts for player, task, activity, inventory, mail, battle and guild
 * data, plus the logic that edits a player's records and inventory. UserData holds one player's
 * state: RecordProcessUpdate advances counters, PropUpdate and WZXCExperience apply item rewards,
 * and the activity methods stamp join, reward and completion times. DictionaryToList and
 * ListToDictionary convert the attribute and prop dictionaries to and from '|'-separated string
 * lists, and between those two calls the dictionaries are null. OneTaskData tracks task progress
 * and sorts finished tasks first, and PropData sorts items by their config.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

#region 玩家属性
[ProtoContract]
[Serializable]
public class UserData
{
    [ProtoMember(1)]
    public string userID;

    [ProtoMember(2)]
    public string userName;

    [ProtoMember(3)]
    public int camp;

    [ProtoMember(4)]
    public PackageData package;

    /// <summary>
    /// Keyed by attribute number; WZXCExperience adds into keys 40 to 43, which must already exist.
    /// </summary>
    [ProtoMember(5)]
    public Dictionary<int, int> attribute;
    [ProtoMember(6)]
    public string guildID;
    [ProtoMember(7)]
    public string guildName;

    /// <summary>
    /// 战斗--Server
    /// </summary>
    public List<BattleData> battles;

    /// <summary>
    /// 邮件--Server
    /// </summary>
    public List<MailData> mails;

    /// <summary>
    /// 任务--Server
    /// </summary>
    public List<OneTaskData> tasks;

    /// <summary>
    /// 商店--Server
    /// </summary>
    public List<OneTaskData> shops;

    /// <summary>
    /// 记录
    /// </summary>
    [ProtoMember(9)]
    public List<RecordData> records;

    /// <summary>
    /// 活动
    /// </summary>
    [ProtoMember(42)]
    public List<ActivityData> activitys;

    [ProtoMember(100)]
    public string account;
    [ProtoMember(101)]
    public string Password;

    /// <summary>
    /// Hold the flattened form written by DictionaryToList and read by ListToDictionary; neither
    /// has a ProtoMember, so protobuf-net leaves them out.
    /// </summary>
    public List<string> attributeSave;
    public List<string> packageSave;

    /// <summary>
    /// 初始化
    /// </summary>
    public UserData()
    {
        package = new PackageData();
        // battles, mails, tasks and shops stay null here, and attributeSave and packageSave stay
        // null until DictionaryToList runs.
        records = new List<RecordData>();
        activitys = new List<ActivityData>();
        attribute = new Dictionary<int, int>();
    }
    /// <summary>
    /// Writes each attribute as 'key|value' and each prop as 'propID|amount' followed by
    /// 'subKey|subValue' pairs, so prop 5 with amount 3 and attribute {1:0} becomes '5|3|1|0'. Only
    /// these fields are kept; a prop's ID, lastNumber and propType are not written.
    /// </summary>
    public void DictionaryToList()
    {
        attributeSave = new List<string>();
        packageSave = new List<string>();
        foreach (int key in attribute.Keys)
        {
            attributeSave.Add(key + "|" + attribute[key]);
        }
        foreach (int key in package.props.Keys)
        {
            string str = key + "|" + package.props[key].propAmount;
            if (package.props[key].attribute.Count > 0)
            {
                foreach (int subKey in package.props[key].attribute.Keys)
                {
                    str += "|" + subKey + "|" + package.props[key].attribute[subKey];
                }
            }
            packageSave.Add(str);
        }

        // The dictionaries are dropped after flattening, so PropAmount, PropCheck, PropUpdate and
        // the attribute methods must not run until ListToDictionary rebuilds them.
        attribute = null;
        package.props = null;
    }
    /// <summary>
    /// Rebuilds attribute and package from the string lists, replacing both; a null list yields an
    /// empty dictionary. int.Parse throws on non-numeric text, and Add throws on a repeated key or
    /// prop ID.
    /// </summary>
    public void ListToDictionary()
    {
        attribute = new Dictionary<int, int>();
        if (attributeSave != null)
        {
            for (int i = 0; i < attributeSave.Count; i++)
            {
                string[] strs = attributeSave[i].Split('|');
                attribute.Add(int.Parse(strs[0]), int.Parse(strs[1]));
            }
        }
        package = new PackageData();
        package.props = new Dictionary<int, PropData>();
        if (packageSave != null)
        {
            for (int i = 0; i < packageSave.Count; i++)
            {
                string[] strs = packageSave[i].Split('|');
                PropData posd = new PropData();
                posd.propID = int.Parse(strs[0]);
                posd.propAmount = int.Parse(strs[1]);
                posd.attribute = new Dictionary<int, int>();
                // Fields after the amount are read as key/value pairs, stepping k by two:
                // '5|3|1|0|7|2' gives attributes {1:0, 7:2}. An odd count of trailing fields makes
                // strs[k + 1] run past the end and throw.
                if (strs.Length > 2)
                {
                    for (int k = 2; k < strs.Length; k++, k++)
                    {
                        posd.attribute.Add(int.Parse(strs[k]), int.Parse(strs[k + 1]));
                    }
                }
                package.props.Add(posd.propID, posd);
            }
        }
    }

    /// <summary>
    /// 有新的一天
    /// </summary>
    public void NextDayCheck()
    {
    }
    /// <summary>
    /// Counts one rebirth in the RebornTimes record.
    /// </summary>
    public void Reborn()
    {
        RecordProcessUpdate((uint)RecordType.RebornTimes, 1);
    }

    #region 记录
    /// <summary>
    /// Updates the record whose type matches; if the player has no such record nothing happens,
    /// because records are never created here. Types not listed in the switch are left unchanged.
    /// </summary>
    public void RecordProcessUpdate(uint type, uint number)
    {
        RecordData recordData = records.Find(o => o.type == type);
        if (recordData == null) return;
        switch ((RecordType)type)
        {
            // MaxLevel keeps the highest value in T and the latest in D: with T = 5, reporting 3
            // leaves T = 5 and sets D = 3.
            case RecordType.MaxLevel:
                if (recordData.T < number)
                {
                    recordData.T = number;
                }
                recordData.D = number;
                break;
            // Counting types add number to both the total and the daily value.
            case RecordType.ShareGame:
            case RecordType.RebornTimes:
            case RecordType.RandomEvent:
            case RecordType.HeroAmount:
            case RecordType.FateActive:
            case RecordType.WeaponSkill:
            case RecordType.SkillAmount:
            case RecordType.MonsterKill:
            case RecordType.BossKill:
                recordData.T += number;
                recordData.D += number;
                break;
            // These types are matched but change nothing.
            case RecordType.HeroLevelAmount:
            case RecordType.HeroGildAmount:
            case RecordType.SkillLevelAmount:
                break;
        }
    }
    #endregion

    #region 经过计算加入的变量
    /// <summary>
    /// 本次获取金币信息
    /// </summary>
    public GoldPackage goldPackage;

    /// <summary>
    /// 怪物死亡
    /// </summary>
    public void MonsterKilled(GoldPackage package)
    {
        // index holds boundaries into levelKill: kills before index[0] fall under goldDrop[0],
        // those before index[1] under goldDrop[1], and so on. With index = {2, 5} and six kills,
        // kills 0-1 use drop 0, kills 2-4 use drop 1, and kill 5 ends the loop because no third
        // boundary exists. index and goldDrop need at least one entry whenever levelKill is set.
        if (package.levelKill != null)
        {
            int dropIndex = 0;
            int index = package.index[dropIndex];
            package.goldDrop[dropIndex].ConvertToInteger();
            Integer gold = new Integer(0);
            Dictionary<int, int> monster = new Dictionary<int, int>();
            for (int i = 0; i < package.levelKill.Length; i++)
            {
                // Reaching the current boundary moves to the next drop entry and its boundary.
                if (i > index - 1)
                {
                    dropIndex++;
                    // Running out of boundaries ends the walk, so kills past the last boundary are
                    // not visited.
                    if (package.index.Length <= dropIndex)
                    {
                        break;
                    }
                    index = package.index[dropIndex];
                    package.goldDrop[dropIndex].ConvertToInteger();
                }
                LevelKill level = package.levelKill[i];
                for (int k = 0; k < level.monsterID.Length; k++)
                {
                }
            }

            foreach (int m in monster.Keys)
            {
            }
            GoldUpdate(gold, true);
        }
    }
    #endregion

    #region 与属性数据相关的
    #region 金币
    public void GoldLoadAndSave(bool load)
    {
    }

    /// <summary>
    /// 金币更新
    /// </summary>
    /// <param name="number"></param>
    /// <param name="add"></param>
    public void GoldUpdate(Integer number, bool add)
    {
    }

    /// <summary>
    /// 当前金币
    /// </summary>
    /// <returns></returns>
    public IntegerData CurrentGold()
    {
        return null;
    }
    #endregion

    #region 道具
    /// <summary>
    /// 道具数量
    /// </summary>
    /// <param name="propID"></param>
    /// <returns></returns>
    public int PropAmount(int propID)
    {
        // Returns 0 for a prop the player has never held.
        if (package.props.ContainsKey(propID))
        {
            return package.props[propID].propAmount;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 钻石检查
    /// </summary>
    /// <param name="number"></param>
    /// <returns></returns>
    public bool DiamondCheck(int number)
    {
        // Checks the amount stored under prop ID 2; an absent entry fails, and an amount equal to
        // number passes.
        if (!package.props.ContainsKey(2)) return false;
        if (package.props[2].propAmount < number) return false;
        return true;
    }

    /// <summary>
    /// 判断道具数量是否满足
    /// </summary>
    public bool PropCheck(int propID, int number)
    {
        // Same test as DiamondCheck for any prop ID; a number of zero or less passes whenever the
        // prop is present.
        if (!package.props.ContainsKey(propID)) return false;
        if (package.props[propID].propAmount < number) return false;
        return true;
    }
    #endregion
    #region 任务需求更新--比较
    /// <summary>
    /// 任务进度检查--对比
    /// </summary>
    /// <param name="aim"></param>
    /// <returns></returns>
    public int CheckProcess(TaskAim aim)
    {
        int process = 0;
        RecordType type = (RecordType)aim.type;
        return process;
    }
    #endregion
    #endregion
    #region 玩家角色修炼信息
    public void KungFuDataUpdate(Dictionary<uint, uint> all)
    {
        Dictionary<uint, uint> up = new Dictionary<uint, uint>();
        Dictionary<uint, uint> more = new Dictionary<uint, uint>();
        foreach (uint key in all.Keys)
        {
            
        }
        if (more.Count > 0)
        {
            foreach (uint key in more.Keys)
            {
            }
        }
        // SkillAmount grows by the number of entries in up, and only when up is non-empty.
        if (up.Count > 0)
        {
            RecordProcessUpdate((uint)RecordType.SkillAmount, (uint)up.Count);
        }
        RecordProcessUpdate((uint)RecordType.SkillLevelAmount, 0);
    }
    #endregion

    #region 道具背包
    /// <summary>
    /// 奖励道具规划
    /// </summary>
    /// <param name="list"></param>
    public void WZXCExperience(List<PropData> list)
    {
        // Each of the four experience prop types maps to an attribute key, and the prop's
        // lastNumber is added to attribute[key + 10]; WuLiEXP maps to 30 and so adds into
        // attribute 40. Other prop IDs are skipped. The target key must already be in attribute,
        // since += reads it first and an absent key throws.
        for (int i = 0; i < list.Count; i++)
        {
            int key = 0;
            switch (list[i].propID)
            {
                case (int)PropType.WuLiEXP:
                    key = 30;
                    break;
                case (int)PropType.CeLueEXP:
                    key = 32;
                    break;
                case (int)PropType.XueShiEXP:
                    key = 33;
                    break;
                case (int)PropType.ZhiHuiEXP:
                    key = 31;
                    break;
            }
            if (key != 0)
            {
                attribute[key + 10] += list[i].lastNumber;
            }
        }
    }
    /// <summary>
    /// 道具更新
    /// </summary>
    /// <param name="props"></param>
    public void PropUpdate(List<PropData> props)
    {
        // Incoming entries carry the amount to add in lastNumber, not in propAmount.
        for (int i = 0; i < props.Count; i++)
        {
            // For a held prop, lastNumber keeps the amount before the change: holding 10 and
            // receiving 5 leaves lastNumber 10 and propAmount 15.
            if (package.props.ContainsKey(props[i].propID))
            {
                package.props[props[i].propID].lastNumber = package.props[props[i].propID].propAmount;
                package.props[props[i].propID].propAmount += props[i].lastNumber;
            }
            else
            {
                // A new prop takes its type from PropConfig and starts with lastNumber 0, since
                // nothing was held before.
                PropConfig propConfig = Game.Data.GetPropConfig(props[i].propID);
                PropData prop = new PropData();
                prop.propID = props[i].propID;
                prop.propAmount = props[i].lastNumber;
                prop.lastNumber = 0;
                prop.propType = propConfig.type;
                switch ((PropType)prop.propType)
                {
                    // Artifacts get a fresh copy of the config's attributes plus key 1 set to 1; a
                    // config that already has key 1 makes this Add throw.
                    case PropType.Artifact:
                        prop.attribute = new Dictionary<int, int>();
                        foreach (int key in propConfig.attribute.Keys)
                        {
                            prop.attribute.Add(key, propConfig.attribute[key]);
                        }
                        prop.attribute.Add(1, 1);
                        break;
                    // Heroes use the empty dictionary from the PropData constructor, so their Add
                    // cannot collide; Equipment and other types keep that empty dictionary.
                    case PropType.Hero:
                        // Attribute key 1 is the hero's state, which PlayerData.LoadData reads.
                        prop.attribute.Add(1, 0);
                        break;
                    case PropType.Equipment:
                        break;
                }
                package.props.Add(prop.propID, prop);
            }
        }
    }
    #endregion
    #region 任务
    /// <summary>
    /// 任务新增
    /// </summary>
    /// <param name="taskIDs"></param>
    public void NewTask(List<int> taskIDs)
    {
    }

    /// <summary>
    /// 任务删除
    /// </summary>
    /// <param name="taskID"></param>
    /// <param name="finish"></param>
    public void TaskRemove(uint taskID, bool finish = true)
    {
    }

    #region 日记--Task
    /// <summary>
    /// 日记完成
    /// </summary>
    /// <param name="diaryID"></param>
    /// <param name="tick"></param>
    public void DiaryComplete(int diaryID, int tick)
    {
    }
    #endregion

    #region 聊天--Task
    /// <summary>
    /// 新增聊天
    /// </summary>
    /// <param name="chatID"></param>
    public void NewChat(uint chatID)
    {
    }

    /// <summary>
    /// 聊天完成
    /// </summary>
    /// <param name="chatID"></param>
    public void ChatComplete(uint chatID)
    {
    }
    #endregion

    #region 活动--Task--未完成
    /// <summary>
    /// Builds one ActivityData per ID, with one RewardGroup per reward config ID, and appends it
    /// without looking for an existing entry; a repeated ID adds a second entry, and later Find
    /// calls reach only the first.
    /// </summary>
    public void NewActivity(List<uint> activityIDs)
    {
        for (int i = 0; i < activityIDs.Count; i++)
        {
            ActivityData activityData = new ActivityData();
            activityData.ID = (int)activityIDs[i];
            ActivitySettingConfig activitySettingConfig = Game.Data.GetActivitySettingConfig(activityData.ID);
            List<int> rewards = Game.Data.GetActivityRewardConfigIDList(activityData.ID);
            activityData.type = (int)activitySettingConfig.activityType;
            activityData.rewardGroup = new List<RewardGroup>();
            for (int k = 0; k < rewards.Count; k++)
            {
                RewardGroup rewardGroup = new RewardGroup();
                rewardGroup.ID = rewards[k];
                activityData.rewardGroup.Add(rewardGroup);
            }
            activitys.Add(activityData);
        }
    }
    /// <summary>
    /// Unknown activity IDs are ignored; joining again overwrites joinTime.
    /// </summary>
    public void JoinActivity(uint activityID)
    {
        ActivityData activityData = activitys.Find(o => o.ID == activityID);
        if (activityData != null)
        {
            activityData.joinTime = Tools.GetIntTime(Tools.Now());
        }
    }
    /// <summary>
    /// Stamps the matching reward group's complete field and records rewardID in rewardedIDs even
    /// when no group matched. The activity counts as done once no group has complete still at 0, so
    /// an activity with no reward groups is marked done on its first claim.
    /// </summary>
    public void ActivityReward(uint activityID, uint rewardID)
    {
        ActivityData activityData = activitys.Find(o => o.ID == activityID);
        if (activityData != null)
        {
            RewardGroup rewardGroup = activityData.rewardGroup.Find(o => o.ID == rewardID);
            if (rewardGroup != null)
            {
                rewardGroup.complete = Tools.GetIntTime(Tools.Now());
            }
            // Claiming the same ID again adds it a second time; FindReward only tests presence.
            activityData.rewardedIDs.Add((int)rewardID);

            rewardGroup = activityData.rewardGroup.Find(o => o.complete == 0);
            if (rewardGroup == null)
            {
                activityData.done = Tools.GetIntTime(Tools.Now());
            }
        }
    }
    /// <summary>
    /// Marks the activity done directly, whatever the state of its reward groups.
    /// </summary>
    public void ActivityComplete(uint activityID)
    {
        ActivityData activityData = activitys.Find(o => o.ID == activityID);
        if (activityData != null)
        {
            activityData.done = Tools.GetIntTime(Tools.Now());
        }
    }
    #endregion

    #endregion
}
#endregion

#region 转生
/// <summary>
/// Protobuf contract pairing a level ID with its boxs array.
/// </summary>
[ProtoContract]
[Serializable]
public class LevelBox
{
    [ProtoMember(1)]
    public uint levelID;

    [ProtoMember(2)]
    public uint[] boxs;
}
#endregion

#region Server数据
#region 工具类
/// <summary>
/// Wire form of an Integer: unit becomes unitOfMeasurement and each uint in numbers is copied into
/// numberList as an int.
/// </summary>
[ProtoContract]
[Serializable]
public class IntegerData
{
    [ProtoMember(1)]
    public uint unit;
    [ProtoMember(2)]
    public List<uint> numbers;

    public IntegerData()
    {
        unit = 0;
        numbers = new List<uint>();
    }
    /// <summary>
    /// numberList is cleared before copying, and a null numbers list leaves it empty; Value is
    /// called on the result before it is returned.
    /// </summary>
    public Integer ConvertToInteger()
    {
        Integer integer = new Integer();
        integer.unitOfMeasurement = (int)unit;
        integer.numberList.Clear();
        if (numbers != null)
        {
            for (int i = 0; i < numbers.Count; i++)
            {
                integer.numberList.Add((int)numbers[i]);
            }
        }
        integer.Value();
        return integer;
    }
}
#endregion

#region 修炼心法
/// <summary>
/// Protobuf contract for one trained entry: ID, level and experience as IntegerData.
/// </summary>
[ProtoContract]
[Serializable]
public class KungFuData
{
    [ProtoMember(1)]
    public uint ID;
    [ProtoMember(2)]
    public uint level;
    [ProtoMember(3)]
    public IntegerData exp;
}
#endregion

#region 任务
/// <summary>
/// Groups a player's active tasks with the IDs of completed and daily-completed tasks; the
/// constructor creates all three lists so none starts null.
/// </summary>
[ProtoContract]
[Serializable]
public class TaskData_Servers
{
    /// <summary>
    /// 任务列表
    /// </summary>
    [ProtoMember(1)]
    public List<OneTaskData> tasks;
    /// <summary>
    /// 完成任务列表
    /// </summary>
    [ProtoMember(2)]
    public List<uint> completedIDs;
    /// <summary>
    /// 日常任务做过的列表
    /// </summary>
    [ProtoMember(3)]
    public List<uint> dailyCompletedIDs;

    public TaskData_Servers()
    {
        tasks = new List<OneTaskData>();
        completedIDs = new List<uint>();
        dailyCompletedIDs = new List<uint>();
    }
}

/// <summary>
/// Holds one task's progress; only ID, leftAmount and rewardTimes have ProtoMember numbers, so
/// progress, ok and the callback are not part of the protobuf data.
/// </summary>
[ProtoContract]
[Serializable]
public class OneTaskData : IComparable
{
    [ProtoMember(1)]
    public int ID;
    [ProtoMember(2)]
    public int leftAmount;
    [ProtoMember(3)]
    public int rewardTimes;

    public uint progress;
    [NonSerialized]
    public Manager_Activity.CallBackWithArrayReturnInt reprocessCB;
    /// <summary>
    /// 任务类型，分类排序
    /// </summary>
    [NonSerialized]
    public int taskType;
    /// <summary>
    /// Once ok is set, TaskUpdate, CheckTaskProcess and DiaryUpdate return at once without touching
    /// progress.
    /// </summary>
    [NonSerialized]
    public bool ok;

    /// <summary>
    /// 任务更新
    /// </summary>
    /// <param name="parameters"></param>
    public void TaskUpdate(ArrayList parameters)
    {
        if (ok) return;
        // parameters must hold boxed ints in the order task type, update type, number and target
        // amount; a boxed uint or other type makes the unboxing cast throw. The task type read
        // here is a local and does not change the taskType field.
        int taskType = (int)parameters[0];
        int type = (int)parameters[1];
        int number = (int)parameters[2];
        int amount = (int)parameters[3];

        ok = false;
        // Update type 0 adds number, 1 sets progress to it, and 2 asks reprocessCB for a value,
        // passing the taskType field and ID; with no callback, type 2 leaves progress as it was.
        // Other types only re-test the target. Example: progress 3, type 0, number 2, amount 5
        // gives progress 5 and sets ok.
        if (type == 0)
        {
            progress += (uint)number;
        }
        else if (type == 1)
        {
            progress = (uint)number;
        }
        else if (type == 2)
        {
            if (reprocessCB != null)
            {
                progress = (uint)reprocessCB(new ArrayList { this.taskType, ID });
            }
        }
        if (progress >= amount)
        {
            ok = true;
        }
    }
    /// <summary>
    /// 登陆后检查完成状态--未接任务时更新不了User的率
    /// </summary>
    public void CheckTaskProcess()
    {
        if (ok) return;
        // Compares stored progress with the target N from the task's config.
        TaskConfig taskConfig = Game.Data.GetTaskConfig(ID);
        if (progress >= taskConfig.taskAim.N)
        {
            ok = true;
        }
    }
    /// <summary>
    /// 日记更新
    /// </summary>
    /// <param name="parameters"></param>
    public void DiaryUpdate(ArrayList parameters)
    {
        if (ok) return;
        // Expects five boxed ints; parameters[0] chooses the branch, and parameters[2] and
        // parameters[3] feed the checks.
        int type = (int)parameters[0];
        int recordType = (int)parameters[1];
        int number = (int)parameters[2];
        int needNumber = (int)parameters[3];
        int timeTick = (int)parameters[4];
        switch ((RecordType)type)
        {
            case RecordType.RandomEvent:
            case RecordType.FateActive:
            case RecordType.WeaponSkill:
            case RecordType.SkillAmount:
            case RecordType.BossKill:
                // For these types the task completes when needNumber equals this task's ID, not
                // when a count is reached.
                if (needNumber == ID)
                {
                    ok = true;
                }
                break;
            case RecordType.ShareGame:
            case RecordType.DiamondAmount:
            case RecordType.RebornTimes:
                // Counting types add number to progress: progress 2, number 1 and needNumber 3
                // complete the task.
                progress += (uint)number;
                if (progress >= needNumber)
                {
                    ok = true;
                }
                break;
            case RecordType.GoldAmount:
            case RecordType.FightAmount:
                // reprocessCB is called here without a null test, so it must be set for these
                // types; a return of exactly 1 completes the task.
                progress = (uint)reprocessCB(new ArrayList { taskType, ID });
                if (progress == 1)
                {
                    ok = true;
                }
                break;
            case RecordType.MaxLevel:
                // MaxLevel needs number strictly above needNumber; an equal value does not
                // complete.
                if (number > needNumber)
                {
                    ok = true;
                }
                break;
            case RecordType.Advertisement:
            case RecordType.HeroAmount:
            case RecordType.HeroLevelAmount:
            case RecordType.HeroGildAmount:
            case RecordType.SkillLevelAmount:
            case RecordType.MonsterKill:
                break;
        }

    }
    /// <summary>
    /// 活动更新
    /// </summary>
    /// <param name="parameters"></param>
    public void ActivityUpdate(ArrayList parameters)
    {
    }
    /// <summary>
    /// 改变活动刷新
    /// </summary>
    /// <param name="parameters"></param>
    public void RewardUpdate(ArrayList parameters)
    {
    }
    /// <summary>
    /// Sorts finished tasks first, then unfinished tasks with progress, then tasks with no
    /// progress, with lower IDs first inside each group; an unfinished task with progress 4 and ID
    /// 9 sorts before one with progress 0 and ID 1. It never returns 0, even for the same ID, and a
    /// null or non-OneTaskData argument leads to a NullReferenceException when its ok or progress
    /// is read.
    /// </summary>
    public int CompareTo(object other)
    {
        OneTaskData otherTask = other as OneTaskData;
        int result = 0;
        if (ok)
        {
            if (otherTask.ok)
            {
                if (otherTask.ID > ID)
                {
                    result = -1;
                }
                else
                {
                    result = 1;
                }
            }
            else
            {
                return -1;
            }
        }
        else
        {
            if (!otherTask.ok)
            {
                if (progress == 0)
                {
                    if (otherTask.progress == 0)
                    {
                        if (otherTask.ID > ID)
                        {
                            result = -1;
                        }
                        else
                        {
                            result = 1;
                        }
                    }
                    else
                    {
                        result = 1;
                    }
                }
                else
                {
                    if (otherTask.progress == 0)
                    {
                        result = -1;
                    }
                    else
                    {
                        if (otherTask.ID > ID)
                        {
                            result = -1;
                        }
                        else
                        {
                            result = 1;
                        }
                    }
                }
            }
            else
            {
                return 1;
            }
        }
        return result;
    }
}
#endregion

#region 记录
/// <summary>
/// type holds a RecordType value, matched by RecordProcessUpdate through records.Find.
/// </summary>
[ProtoContract]
[Serializable]
public class RecordData
{
    /// <summary>
    /// 记录类型
    /// </summary>
    [ProtoMember(1)]
    public uint type;
    /// <summary>
    /// 总进度
    /// </summary>
    [ProtoMember(2)]
    public uint T;
    /// <summary>
    /// 当天进度
    /// </summary>
    [ProtoMember(3)]
    public uint D;
}
#endregion

#region 抽奖
[ProtoContract]
[Serializable]
public class LotteryData
{

    [ProtoMember(1)]
    public uint lottertID;
    /// <summary>
    /// 进度-次数
    /// </summary>
    [ProtoMember(2)]
    public uint process;
    /// <summary>
    /// 抽奖记录
    /// </summary>
    [ProtoMember(3)]
    public List<PropData> history;
}
#endregion

#region 日记
[ProtoContract]
[Serializable]
public class DiaryData
{
    /// <summary>
    /// 日记编号
    /// </summary>
    [ProtoMember(1)]
    public uint diaryID;
    /// <summary>
    /// 达成时间
    /// </summary>
    [ProtoMember(2)]
    public uint timeTick;
}
#endregion

#region 活动
[ProtoContract]
[Serializable]
public class ActivityData
{
    [ProtoMember(1)]
    public int ID;
    [ProtoMember(2)]
    public int type;
    /// <summary>
    /// 加入时间戳
    /// </summary>
    [ProtoMember(6)]
    public int joinTime;
    /// <summary>
    /// 奖励组
    /// </summary>
    [ProtoMember(3)]
    public List<RewardGroup> rewardGroup;
    /// <summary>
    /// 已领取奖励的数据点
    /// </summary>
    [ProtoMember(4)]
    public List<int> rewardedIDs;
    /// <summary>
    /// Stays 0 until ActivityReward finds every group claimed or ActivityComplete runs.
    /// </summary>
    [ProtoMember(5)]
    public int done;

    public ActivityData()
    {
        rewardGroup = new List<RewardGroup>();
        rewardedIDs = new List<int>();
    }
    /// <summary>
    /// True only when rewardedIDs is non-null and contains rewardID.
    /// </summary>
    public bool FindReward(int rewardID)
    {
        if (rewardedIDs != null && rewardedIDs.FindIndex(o => o == rewardID) != -1)
        {
            return true;
        }
        return false;
    }
}
/// <summary>
/// complete stays 0 until ActivityReward stamps it, and ActivityReward treats any group still at 0
/// as unclaimed when deciding whether the activity is done.
/// </summary>
[ProtoContract]
[Serializable]
public class RewardGroup
{
    /// <summary>
    /// 奖励ID--对应活动奖励数据表
    /// </summary>
    [ProtoMember(1)]
    public int ID;
    /// <summary>
    /// 活动进度
    /// </summary>
    [ProtoMember(2)]
    public int progress;
    /// <summary>
    /// 需要完成的次数
    /// </summary>
    [ProtoMember(3)]
    public int completeNum;
    /// <summary>
    /// 已领取时间戳
    /// </summary>
    [ProtoMember(4)]
    public int complete;
}
#endregion
#region 怪物击杀
/// <summary>
/// index holds boundaries into levelKill, and goldDrop supplies one entry per boundary, as walked
/// by UserData.MonsterKilled.
/// </summary>
[ProtoContract]
[Serializable]
public class GoldPackage
{
    [ProtoMember(1)]
    public IntegerData[] goldDrop;
    [ProtoMember(2)]
    public int[] index;
    [ProtoMember(3)]
    public LevelKill[] levelKill;
}
[ProtoContract]
[Serializable]
public class LevelKill
{
    [ProtoMember(1)]
    public int levelID;
    [ProtoMember(2)]
    public int[] monsterID;
    [ProtoMember(3)]
    public int[] number;
}
#endregion
#endregion

#region 服务器数据

#region 服务器
/// <summary>
/// serverPort is carried as a string, not a number.
/// </summary>
[ProtoContract]
[Serializable]
public class ServerData
{
    [ProtoMember(1)]
    public uint serverID;
    [ProtoMember(2)]
    public uint serverState;
    [ProtoMember(3)]
    public string serverIP;
    [ProtoMember(4)]
    public string serverPort;
}
#endregion
#region 公告
[ProtoContract]
[Serializable]
public class NoticeData
{
    [ProtoMember(1)]
    public string title;
    [ProtoMember(2)]
    public string text;
}
#endregion
#region 道具背包
/// <summary>
/// props is keyed by propID; PropUpdate and ListToDictionary both insert under that key.
/// </summary>
[ProtoContract]
[Serializable]
public class PackageData
{
    [ProtoMember(1)]
    public Dictionary<int, PropData> props;

    public PackageData()
    {
        props = new Dictionary<int, PropData>();
    }
}

/// <summary>
/// ID, propID, propAmount, attribute and lastNumber are protobuf members; propType and newItem are
/// not, so they are lost on a protobuf round trip.
/// </summary>
[ProtoContract]
[Serializable]
public class PropData : IComparable
{
    [ProtoMember(1)]
    public int ID;
    [ProtoMember(2)]
    public int propID;
    [ProtoMember(3)]
    public int propAmount;
    [ProtoMember(4)]
    public Dictionary<int, int> attribute;
    /// <summary>
    /// Depending on the caller, holds either an incoming amount to add or the amount held before
    /// the last PropUpdate.
    /// </summary>
    [ProtoMember(5)]
    public int lastNumber;

    public int propType;
    public bool newItem;
    public PropData()
    {
        attribute = new Dictionary<int, int>();
    }
    /// <summary>
    /// Orders by higher quality from PropConfig, then higher position, then higher ID, each
    /// descending, and looks up both configs on every call. It never returns 0, so two entries with
    /// equal fields each compare as greater than the other.
    /// </summary>
    public int CompareTo(object campare)
    {
        PropData propData = campare as PropData;
        PropConfig self = Game.Data.GetPropConfig(propID);
        PropConfig oth = Game.Data.GetPropConfig(propData.propID);
        if (self.quality != oth.quality)
        {
            if (self.quality > oth.quality)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }
        else if (self.position != oth.position)
        {
            if (self.position > oth.position)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }
        else if (ID > propData.ID)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }
}
#endregion

#region 邮件
[ProtoContract]
[Serializable]
public class MailData
{

    [ProtoMember(1)]
    public uint ID;

    [ProtoMember(2)]
    public uint ticker;

    [ProtoMember(3)]
    public uint configID;

    [ProtoMember(4)]
    public string title;
    [ProtoMember(5)]
    public string message;

    [ProtoMember(6)]
    public uint readed;

    [ProtoMember(7)]
    public uint rewarded;

    [ProtoMember(8)]
    public List<PropData> props;

}
#endregion

#region 战斗
/// <summary>
/// newItem has no ProtoMember, so it is not part of the protobuf data.
/// </summary>
[ProtoContract]
[Serializable]
public class BattleData
{
    [ProtoMember(1)]
    public int ID;
    [ProtoMember(2)]
    public int ticker;
    [ProtoMember(3)]
    public int winAmount;
    [ProtoMember(4)]
    public List<PropData> reward;

    public bool newItem;
}

#region 房间 （或战斗详情）
[ProtoContract]
[Serializable]
public class BattleGame
{
    /// <summary>
    /// 战斗ID
    /// </summary>
    [ProtoMember(1)]
    public int battleID;
    /// <summary>
    /// 成员
    /// </summary>
    [ProtoMember(2)]
    public List<RoomPlayer> players;
    /// <summary>
    /// 回合
    /// </summary>
    [ProtoMember(3)]
    public List<BattleLoop> loops;
}
/// <summary>
/// 房间成员（只做展示用--战斗成员属性放在角色上，这是副本）
/// </summary>
[ProtoContract]
[Serializable]
public class RoomPlayer
{
    [ProtoMember(1)]
    public string ID;
    /// <summary>
    /// 玩家名
    /// </summary>
    [ProtoMember(2)]
    public string name;
    /// <summary>
    /// 阵营
    /// </summary>
    [ProtoMember(3)]
    public int camp;
    /// <summary>
    /// 位置
    /// </summary>
    [ProtoMember(4)]
    public int position;
}
[ProtoContract]
[Serializable]
public class BattleLoop
{
    /// <summary>
    /// 获胜者
    /// </summary>
    [ProtoMember(1)]
    public int winHeroID;
    /// <summary>
    /// 奖励详情--道具ID==战斗奖励表 对应获得的数量
    /// </summary>
    [ProtoMember(2)]
    public Dictionary<int, int> winAmount;
}
[ProtoContract]
[Serializable]
public class BattlePlayer
{
    [ProtoMember(1)]
    public int position;
    /// <summary>
    /// 参战英雄
    /// </summary>
    [ProtoMember(2)]
    public int hero;
    /// <summary>
    /// 英雄状态
    /// </summary>
    [ProtoMember(3)]
    public int heroState;
    /// <summary>
    /// 属性
    /// </summary>
    [ProtoMember(4)]
    public Dictionary<int, int> attribute;
    /// <summary>
    /// 状态Buff
    /// </summary>
    [ProtoMember(5)]
    public Dictionary<int, int> buff;

    /// <summary>
    /// player has no ProtoMember and is not part of the protobuf data.
    /// </summary>
    public RoomPlayer player;
}
[ProtoContract]
[Serializable]
public class BattleRound
{
    /// <summary>
    /// 回合属性
    /// </summary>
    [ProtoMember(1)]
    public int type;
    /// <summary>
    /// 回合
    /// </summary>
    [ProtoMember(2)]
    public int round;
    /// <summary>
    /// 1回合开始时血量
    /// </summary>
    [ProtoMember(3)]
    public int hp1Start;
    /// <summary>
    /// 1回合结束时血量
    /// </summary>
    [ProtoMember(4)]
    public int hp1End;
    /// <summary>
    /// 2回合开始时血量
    /// </summary>
    [ProtoMember(5)]
    public int hp2Start;
    /// <summary>
    /// 2回合结束时血量
    /// </summary>
    [ProtoMember(6)]
    public int hp2End;
    /// <summary>
    /// 1文武参战者属性
    /// </summary>
    [ProtoMember(7)]
    public Dictionary<int, int> buff1;
    /// <summary>
    /// 2文武参战者属性
    /// </summary>
    [ProtoMember(8)]
    public Dictionary<int, int> buff2;
}
/// <summary>
/// Carries no ProtoContract attribute, unlike the types around it, so it is not a protobuf-net
/// contract.
/// </summary>
public class VideoData
{

    public int battleID;
    /// <summary>
    /// 获胜方
    /// </summary>
    public int winnerPosition;
    /// <summary>
    /// 玩家1
    /// </summary>
    public BattlePlayer player1;
    /// <summary>
    /// 玩家2
    /// </summary>
    public BattlePlayer player2;
    /// <summary>
    /// 记录
    /// </summary>
    public List<BattleRound> rounds;
}
#endregion
#endregion

#region 社交
[ProtoContract]
[Serializable]
public class GuildData
{
    [ProtoMember(1)]
    public string ID;
    /// <summary>
    /// 帮会名
    /// </summary>
    [ProtoMember(2)]
    public string guildName;
    /// <summary>
    /// 帮会公告
    /// </summary>
    [ProtoMember(3)]
    public string guildNotice;
    /// <summary>
    /// 成员数
    /// </summary>
    [ProtoMember(4)]
    public int member;
    /// <summary>
    /// 帮主ID
    /// </summary>
    [ProtoMember(5)]
    public string chairmanID;
    /// <summary>
    /// 帮主名
    /// </summary>
    [ProtoMember(6)]
    public string chairmanName;
    
    [ProtoMember(7)]
    public List<GuildMemberData> memberDatas;
}
[ProtoContract]
[Serializable]
public class GuildMemberData
{
    [ProtoMember(1)]
    public string ID;
    /// <summary>
    /// 玩家
    /// </summary>
    [ProtoMember(2)]
    public string name;
    /// <summary>
    /// 帮会职务
    /// </summary>
    [ProtoMember(3)]
    public int officePosition;
    /// <summary>
    /// 个人头衔
    /// </summary>
    [ProtoMember(4)]
    public int personTitle;
    /// <summary>
    /// 最近登陆时间
    /// </summary>
    [ProtoMember(5)]
    public int lastTicker;

    [ProtoMember(6)]
    public int position;

    /// <summary>
    /// operaterPosition has no ProtoMember and is not part of the protobuf data.
    /// </summary>
    public int operaterPosition;
}
[ProtoContract]
[Serializable]
public class RankData
{
    [ProtoMember(1)]
    public int type;
    [ProtoMember(2)]
    public string ID;
    /// <summary>
    /// 玩家
    /// </summary>
    [ProtoMember(3)]
    public string name;

    [ProtoMember(4)]
    public int number;
    [ProtoMember(5)]
    public int rank;
}
#endregion
#endregion
