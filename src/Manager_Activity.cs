/*
 * Tracks the player's tasks and time-limited activities and routes progress records to them. Init
 * builds a per-record-type parameter table, registers callbacks for saved tasks, activity aims and
 * rewards, and then computes the earliest pending activity start. OnTimeUpdate watches that time.
 * When it passes, Request_ActivityUnlock asks UILogic to unlock every unjoined activity starting
 * then. The ActivityUnlock reply creates join entries and recomputes the next time. Event tables
 * are keyed first by record type and then by ID, with goals kept in mProcessGoal. Init must run
 * before any other method, because it creates every table.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager_Activity : MonoBehaviour {

    #region Attributes

    /// <summary>
    /// The outer key is a task aim's record type and the inner key is the task ID. The value is the
    /// callback made from that task's TaskUpdate.
    /// </summary>
    public Dictionary<int, Dictionary<int, CallbackWithArray>> mTaskEvent;
    public Dictionary<int, Dictionary<int, CallbackWithArray>> mDiaryEvent;
    /// <summary>
    /// Same shape for activity aims: record type first, then the composite activity*100+index ID,
    /// mapped to a callback made from ActivityUpdate.
    /// </summary>
    public Dictionary<int, Dictionary<int, CallbackWithArray>> mActivityJoinEvent;
    public Dictionary<int, Dictionary<int, CallbackWithArray>> mActivityRewardEvent;

    /// <summary>
    /// Earliest start time among unjoined activities, or one day after the last check when none
    /// start sooner. OnTimeUpdate compares the current time against it.
    /// </summary>
    public System.DateTime m_NextStartActivityTime;
    List<int> m_StartActivityIDs;
    /// <summary>
    /// Earliest end time among joined activities whose done is 0, capped the same way at one day
    /// ahead.
    /// </summary>
    public System.DateTime m_NextEndActivityTime;
    List<int> m_EndActivityIDs;

    /// <summary>
    /// Set only by Init. The tables below stay null until Init runs.
    /// </summary>
    public bool inited;

    /// <summary>
    /// Maps each RecordType value to the param (0, 1 or 2) that RecordProcessUpdate passes as
    /// parameters[1].
    /// </summary>
    Dictionary<int, int> mRecordType;

    /// <summary>
    /// Goal N for each registration, keyed by a prefix plus the ID: "T" for a task, "A" for an
    /// activity aim, "R" for a reward. The prefix lets equal IDs from different tables share one
    /// dictionary.
    /// </summary>
    Dictionary<string,int> mProcessGoal;

    PlayerData player;

    /// <summary>
    /// Guards against overlapping unlock requests.
    /// </summary>
    bool startRequest;
    #endregion

    #region Functions created by user

    /// <summary>
    /// Calling Init a second time replaces every table with a new empty one, which drops all
    /// earlier registrations.
    /// </summary>
    public void Init(PlayerData thePlayer)
    {
        inited = true;

        player = thePlayer;

        mTaskEvent = new Dictionary<int, Dictionary<int, CallbackWithArray>>();
        mDiaryEvent = new Dictionary<int, Dictionary<int, CallbackWithArray>>();
        mActivityJoinEvent = new Dictionary<int, Dictionary<int, CallbackWithArray>>();
        mActivityRewardEvent = new Dictionary<int, Dictionary<int, CallbackWithArray>>();

        mRecordType = new Dictionary<int, int>();
        mProcessGoal = new Dictionary<string, int>();

        // One entry per enum value. Values that the switch below does not name keep param 0.
        System.Array recordEnumList = System.Enum.GetValues(typeof(RecordType));

        for (int i = 0; i < recordEnumList.Length; i++)
        {
            int recordType = (int)recordEnumList.GetValue(i);
            int param = 0;

            switch ((RecordType)recordType)
            {
                case RecordType.ShareGame:
                case RecordType.Advertisement:
                case RecordType.GoldAmount:
                case RecordType.DiamondAmount:
                case RecordType.ChargeAmount:
                case RecordType.RebornTimes:
                case RecordType.RandomEvent:
                case RecordType.HeroAmount:
                case RecordType.FateActive:
                case RecordType.WeaponSkill:
                case RecordType.SkillAmount:
                case RecordType.MonsterKill:
                case RecordType.BossKill:
                    param = 0;
                    break;
                case RecordType.FightAmount:
                case RecordType.OnlineTime:
                case RecordType.DailyOnline:
                case RecordType.HeroLevelAmount:
                case RecordType.HeroGildAmount:
                case RecordType.SkillLevelAmount:
                    param = 2;
                    break;
                case RecordType.RankRange:
                case RecordType.VipLevel:
                case RecordType.MaxLevel:
                    param = 1;
                    break;
            }

            mRecordType.Add(recordType, param);
        }

        // Registers callbacks for everything the player data already lists as in progress: tasks,
        // unlocked activity aims and rewards.
        List<int> taskIDs = player.DoingTaskList();
        for (int i = 0; i < taskIDs.Count; i++)
        {
            OneTaskData task = player.FindTask(taskIDs[i]);
            ResigsterTaskEvent(task);
        }

        List<int> unlockIDs = player.ActivityUnlockList();
        for (int i = 0; i < unlockIDs.Count; i++)
        {
            OneTaskData activity = player.FindActivityUnlock(unlockIDs[i]);
            ResigsterActivityJoinEvent(activity);
        }

        List<int> rewardIDs = player.ActivityRewardList();
        for (int i = 0; i < rewardIDs.Count; i++)
        {
            OneTaskData reward = player.FindActivityReward(rewardIDs[i]);
            ResigsterActivityRewardEvent(reward);
        }

        // Runs last, once the tables exist, to set the first start time that OnTimeUpdate waits
        // for.
        ActivityTimeCheck();
    }

    /// <summary>
    /// Finds the next time to act. One day from now is the ceiling, and each activity can only pull
    /// it earlier. A start time already in the past also counts as a minimum, so OnTimeUpdate
    /// reacts on its next tick. Example: at 10:00, unjoined starts at 12:00 and at 14:00 next day
    /// give 12:00. With no starts at all, the result is 10:00 next day.
    /// </summary>
    public void ActivityTimeCheck()
    {
        m_NextStartActivityTime = Tools.Now().AddDays(1);
        m_NextEndActivityTime = Tools.Now().AddDays(1);
        m_StartActivityIDs = new List<int>();

        List<int> allActivityIDs = Game.Data.AllActivityIDs();

        List<int> joinedActivityIDs = player.DoingActivityList();

        for (int i = 0; i < allActivityIDs.Count; i++)
        {
            ActivitySettingConfig activitySettingConfig = Game.Data.GetActivitySettingConfig(allActivityIDs[i]);
            // Unjoined activities compete for the next start time; joined ones with done == 0
            // compete for the next end time.
            if (!joinedActivityIDs.Contains(allActivityIDs[i]))
            {
                System.DateTime tempTime = Tools.GetTime(activitySettingConfig.startTime.ToString());
                if (tempTime < m_NextStartActivityTime)
                {
                    m_NextStartActivityTime = tempTime;
                }
            }
            else
            {
                if (player.FindActivity(allActivityIDs[i]).done == 0)
                {
                    System.DateTime tempTime = Tools.GetTime(activitySettingConfig.endTime.ToString());
                    if (tempTime < m_NextEndActivityTime)
                    {
                        m_NextEndActivityTime = tempTime;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Collects every unjoined activity whose start time equals targetTime exactly, so activities
    /// sharing a start time go out in one request. Returns false without sending anything when none
    /// match, which tells OnTimeUpdate to recompute itself.
    /// </summary>
    public bool Request_ActivityUnlock(System.DateTime targetTime)
    {
        List<int> unlockIDs = new List<int>();

        List<int> allActivityIDs = Game.Data.AllActivityIDs();

        List<int> joinedActivityIDs = player.DoingActivityList();

        for (int i = 0; i < allActivityIDs.Count; i++)
        {
            ActivitySettingConfig activitySettingConfig = Game.Data.GetActivitySettingConfig(allActivityIDs[i]);
            if (!joinedActivityIDs.Contains(allActivityIDs[i]) && Tools.GetTime(activitySettingConfig.startTime.ToString()) == targetTime)
            {
                unlockIDs.Add(activitySettingConfig.ID);
            }
        }
        if (unlockIDs.Count > 0)
        {
            // Set before sending, so no second request goes out while this one waits.
            // ActivityUnlock clears the flag.
            startRequest = true;
            UILogic.Instance.Request_ActivityUnlock(unlockIDs, ActivityUnlock);
        }
        return unlockIDs.Count > 0;
    }

    /// <summary>
    /// Reply handler. parameters[0] holds a GenerError as an int, and on success parameters[1]
    /// holds the unlocked IDs as a List&lt;int&gt;. It clears startRequest first and always ends
    /// with ActivityTimeCheck, even on error, so a new next-start time is chosen.
    /// </summary>
    public void ActivityUnlock(System.Collections.ArrayList parameters)
    {
        startRequest = false;
        GenerError error = (GenerError)(int)parameters[0];

        if (error == GenerError.Success)
        {
            List<int> unlockActivityIDs = (List<int>)parameters[1];
            List<int> activityIDsList = new List<int>();

            if (unlockActivityIDs != null)
            {
                for (int i = 0; i < unlockActivityIDs.Count; i++)
                {
                    int unlockActivityID = unlockActivityIDs[i];
                    player.NewActivity(unlockActivityID);

                    ActivitySettingConfig config = Game.Data.GetActivitySettingConfig(unlockActivityID);

                    // Only activities with joinTime 0 get entries. Those with task aims get one
                    // registered entry per aim; those without are batched into one join request.
                    if (player.FindActivity(unlockActivityID).joinTime == 0)
                    {
                        if (config.taskAims.Count > 0)
                        {
                            for (int theTaskAim = 0; theTaskAim < config.taskAims.Count; theTaskAim++)
                            {
                                OneTaskData activity = new OneTaskData();
                                // Composite ID. Activity 12 with three aims gives 1200, 1201 and
                                // 1202, which ResigsterActivityJoinEvent splits back. An activity
                                // therefore needs fewer than 100 aims, or its IDs run into the
                                // next activity's.
                                activity.ID = config.ID * 100 + theTaskAim;
                                player.NewJoinActivity(activity);
                                Main.Activity.ResigsterActivityJoinEvent(activity);
                            }
                        }
                        else
                        {
                            activityIDsList.Add(unlockActivityID);
                        }
                    }
                }
            }

            if (activityIDsList.Count > 0)
            {
                //发起入队列表请求
                UILogic.Instance.Request_ActivityJoin(activityIDsList, ActivityJoin);
            }
        }

        ActivityTimeCheck();
    }

    public void ActivityJoin(System.Collections.ArrayList parameters)
    {
        GenerError error = (GenerError)(int)parameters[0];
    }

    /// <summary>
    /// Short-circuit order matters here. While startRequest is set, no request is tried. Otherwise
    /// a request is tried, and the time is recomputed here only when nothing matched, because a
    /// sent request recomputes in its reply.
    /// </summary>
    public void OnTimeUpdate(float deltaTime)
    {
        if (Tools.Now() > m_NextStartActivityTime)
        {
            if (!startRequest && !Request_ActivityUnlock(m_NextStartActivityTime))
            {
                ActivityTimeCheck();
            }
        }
    }

    #region Event

    /// <summary>
    /// Files a task under its aim's record type, creating the inner table on first use. A task
    /// already registered is skipped. This keeps mProcessGoal.Add from meeting a duplicate "T" key,
    /// as long as both entries are always removed together.
    /// </summary>
    public void ResigsterTaskEvent(OneTaskData task)
    {
        TaskConfig tc = Game.Data.GetTaskConfig(task.ID);
        if (!mTaskEvent.ContainsKey(tc.taskAim.type))
        {
            mTaskEvent.Add(tc.taskAim.type, new Dictionary<int, CallbackWithArray>());
        }
        if (!mTaskEvent[tc.taskAim.type].ContainsKey(tc.ID))
        {
            CallbackWithArray callback = new CallbackWithArray(task.TaskUpdate);
            task.taskType = (int)RecordTaskType.Task;
            mProcessGoal.Add("T" + tc.ID, tc.taskAim.N);
            mTaskEvent[tc.taskAim.type].Add(tc.ID, callback);
        }
    }

    /// <summary>
    /// Removes a task from both the event table and the goal table. Missing entries are ignored,
    /// and an inner table left empty for its type is kept.
    /// </summary>
    public void RemoveTaskEvent(int taskID)
    {
        TaskConfig tc = Game.Data.GetTaskConfig(taskID);
        if (mTaskEvent.ContainsKey(tc.taskAim.type) && mTaskEvent[tc.taskAim.type].ContainsKey(tc.ID))
        {
            mTaskEvent[tc.taskAim.type].Remove(tc.ID);
        }
        if (mProcessGoal.ContainsKey("T" + taskID))
        {
            mProcessGoal.Remove("T" + taskID);
        }
    }

    public void ResigsterActivityJoinEvent(OneTaskData activity)
    {
        // This splits by 100 as the IDs are built with * 100, so any change must keep the two in
        // step.
        int theActivityID = activity.ID / 100;
        // The remainder is the aim index: ID 1202 gives activity 12 and index 2.
        int theTaskAimIndex = activity.ID - theActivityID * 100;

        // The index must fall inside asc.taskAims, or the lookups below throw.
        ActivitySettingConfig asc = Game.Data.GetActivitySettingConfig(theActivityID);
        if (!mActivityJoinEvent.ContainsKey(asc.taskAims[theTaskAimIndex].type))
        {
            mActivityJoinEvent.Add(asc.taskAims[theTaskAimIndex].type, new Dictionary<int, CallbackWithArray>());
        }
        if (!mActivityJoinEvent[asc.taskAims[theTaskAimIndex].type].ContainsKey(activity.ID))
        {
            CallbackWithArray callback = new CallbackWithArray(activity.ActivityUpdate);
            activity.taskType = (int)RecordTaskType.ActivityUnlock;
            mProcessGoal.Add("A" + activity.ID, asc.taskAims[theTaskAimIndex].N);
            // The check above and the add both use activity.ID, so the two keys must
            // stay the same for duplicates to be caught.
            mActivityJoinEvent[asc.taskAims[theTaskAimIndex].type].Add(activity.ID, callback);

            // Only OnlineTime, RankRange and DailyOnline aims get a reprocessCB. ChargeAmount,
            // VipLevel and any other type leave the activity's current value unchanged.
            switch ((RecordType)asc.taskAims[theTaskAimIndex].type)
            {
                case RecordType.ChargeAmount:
                case RecordType.VipLevel:
                    break;
                case RecordType.OnlineTime:
                    activity.reprocessCB = OnlineTime;
                    break;
                case RecordType.RankRange:
                    activity.reprocessCB = RankRange;
                    break;
                case RecordType.DailyOnline:
                    activity.reprocessCB = DailyOnline;
                    break;
            }
        }
    }

    /// <summary>
    /// Looks the reward up with its own ID as an activity config ID, unlike join entries, which use
    /// the composite ID.
    /// </summary>
    public void ResigsterActivityRewardEvent(OneTaskData reward)
    {
        ActivitySettingConfig asc = Game.Data.GetActivitySettingConfig(reward.ID);
        TaskAim taskAim = null;
        switch (asc.rewardType)
        {
            case ActivityRewardType.ReawardOfList:
                break;
            case ActivityRewardType.RewardOfBuy:
                break;
            case ActivityRewardType.RewardOfSignIn:
                break;
        }
        if (!mActivityRewardEvent.ContainsKey(taskAim.type))
        {
            mActivityRewardEvent.Add(taskAim.type, new Dictionary<int, CallbackWithArray>());
        }
        if (!mActivityRewardEvent[taskAim.type].ContainsKey(reward.ID))
        {
            CallbackWithArray callback = new CallbackWithArray(reward.RewardUpdate);
            reward.taskType = (int)RecordTaskType.ActivityReward;
            mProcessGoal.Add("R" + reward.ID, taskAim.N);
            mActivityRewardEvent[taskAim.type].Add(reward.ID, callback);

            switch ((RecordType)taskAim.type)
            {
                case RecordType.ChargeAmount:
                case RecordType.VipLevel:
                    break;
                case RecordType.OnlineTime:
                    reward.reprocessCB = OnlineTime;
                    break;
                case RecordType.RankRange:
                    reward.reprocessCB = RankRange;
                    break;
                case RecordType.DailyOnline:
                    reward.reprocessCB = DailyOnline;
                    break;
            }
        }
    }

    /// <summary>
    /// Delivers a new record value to every task registered under type. Only mTaskEvent is
    /// consulted.
    /// </summary>
    public void RecordProcessUpdate(int type, int number, int ID = 0, Integer reward = null)
    {
        System.Collections.ArrayList parameters = new System.Collections.ArrayList();
        parameters.Add(type);
        // Throws KeyNotFoundException for a type that is not a RecordType value, because Init
        // fills mRecordType only from the enum.
        parameters.Add(mRecordType[type]);
        parameters.Add(number);

        if (mTaskEvent.ContainsKey(type))
        {
            // The same list goes to every callback and grows by one goal per task, so the n-th
            // callback (counting from 1) finds its own goal at index 2 + n. Callbacks must not add
            // or remove tasks of this type while this runs, since changing the dictionary inside
            // this foreach throws.
            foreach (int taskid in mTaskEvent[type].Keys)
            {
                parameters.Add(mProcessGoal["T" + taskid]);
                mTaskEvent[type][taskid](parameters);
            }
        }
    }

    #region The process of the Record,return the completed value
    public int GoldAmount(System.Collections.ArrayList parameters)
    {
        int recordTaskType = (int)parameters[0];
        int param = (int)parameters[1];
        Integer num = new Integer(0);
        switch ((RecordTaskType)recordTaskType)
        {
            case RecordTaskType.Task:
                break;
            case RecordTaskType.Diary:
                break;
            case RecordTaskType.ActivityUnlock:
                break;
        }
        return 0;
    }

    public int FightAmount(System.Collections.ArrayList parameters)
    {
        int recordTaskType = (int)parameters[0];
        int param = (int)parameters[1];
        Integer num = new Integer(0);
        switch ((RecordTaskType)recordTaskType)
        {
            case RecordTaskType.Task:
                break;
            case RecordTaskType.Diary:
                break;
            case RecordTaskType.ActivityUnlock:
                break;
        }
        return 0;
    }

    /// <summary>
    /// Set as reprocessCB for OnlineTime aims. It returns 1 without reading parameters.
    /// </summary>
    public int OnlineTime(System.Collections.ArrayList parameters)
    {
        return 1;
    }

    /// <summary>
    /// Set as reprocessCB for DailyOnline aims; it likewise returns 1.
    /// </summary>
    public int DailyOnline(System.Collections.ArrayList parameters)
    {
        return 1;
    }

    /// <summary>
    /// Set as reprocessCB for RankRange aims; it likewise returns 1.
    /// </summary>
    public int RankRange(System.Collections.ArrayList parameters)
    {
        return 1;
    }
    #endregion

    #endregion



    #endregion

    #region Inner Class

    /// <summary>
    /// Matches the shape of the record-process methods above, which take an ArrayList and return an
    /// int.
    /// </summary>
    public delegate int CallBackWithArrayReturnInt(System.Collections.ArrayList parameters);
    #endregion
}
