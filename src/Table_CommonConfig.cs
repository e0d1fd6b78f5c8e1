using System;
using System.Collections.Generic;

public class LotteryConfig
{
    public int ID;
    public string texture;
    public int timeType;

    public DateTime openTime;

    public DateTime closeTime;
    public string describe;
    public PropData oneCost;
    public PropData dozenCost;
    /// <summary>
    /// A value of -1 is the default when the table gives no chance.
    /// </summary>
    public int chance = -1;
    public int normalID;
    public int specialID;
    public PropData normalReward;
}

public class TitleConfig
{
    public int ID;
    public int minDays;
    public int maxDays;
    public string title;
}

/// <summary>
/// 剧情
/// </summary>
[Serializable]
public class ChatConfig
{
    public int ID;
    //排序
    public int index;
    public int levelID;
    public int superLevel;
    public string content;
    public string leftIcon;
    public string leftName;
    public int leftOn;
    public string rightIcon;
    public string rightName;
    public int rightOn;
    public Integer gold;
    public List<PropData> reward;
}

public class PlayerNameConfig
{
    public int ID;
    public int type;
    public string content;
    public int gender;
}

/// <summary>
/// 活动条目设定配置
/// </summary>
public class ActivitySettingConfig
{
    /// <summary>
    /// ID
    /// </summary>
    public int ID;

    /// <summary>
    /// 活动类型
    /// </summary>
    public ActivityType activityType;

    /// <summary>
    /// 奖励类型
    /// </summary>
    public ActivityRewardType rewardType;

    /// <summary>
    /// 图片路径1
    /// </summary>
    public string textureLabel1;

    /// <summary>
    /// 图片路径2
    /// </summary>
    public string textureLabel2;

    /// <summary>
    /// 任务目标
    /// </summary>
    public List<TaskAim> taskAims;

    /// <summary>
    /// 解锁条件
    /// </summary>
    public Dictionary<int, int> unlockCondition;

    /// <summary>
    /// 开启时间
    /// </summary>
    public int startTime;

    /// <summary>
    /// 关闭时间
    /// </summary>
    public int endTime;

    /// <summary>
    /// Both collections start empty, so configs with no aims or conditions never hold null.
    /// </summary>
    public ActivitySettingConfig()
    {
        unlockCondition = new Dictionary<int, int>();
        taskAims = new List<TaskAim>();
    }
}

/// <summary>
/// 签到活动配置
/// </summary>
public class ActivityRewardConfigOfSignIn
{
    /// <summary>
    /// ID
    /// </summary>
    public int ID;

    /// <summary>
    /// 活动ID
    /// </summary>
    public int configID;

    /// <summary>
    /// 排序
    /// </summary>
    public int index;

    /// <summary>
    /// 任务目标:领取条件
    /// </summary>
    public TaskAim taskAim;

    /// <summary>
    /// 是否需要手动领取
    /// </summary>
    public bool get;

    /// <summary>
    /// 奖励
    /// </summary>
    public Dictionary<int, int> rewardProps;
}


/// <summary>
/// 列表领取配置
/// </summary>
public class ActivityRewardConfigOfList
{
    /// <summary>
    /// ID
    /// </summary>
    public int ID;

    /// <summary>
    /// 活动ID
    /// </summary>
    public int configID;

    /// <summary>
    /// 排序
    /// </summary>
    public int index;

    /// <summary>
    /// 任务目标:领取条件
    /// </summary>
    public TaskAim taskAim;

    /// <summary>
    /// 奖励
    /// </summary>
    public Dictionary<int, int> rewardProps;
}

/// <summary>
/// 积分商店
/// </summary>
public class ActivityRewardConfigOfBuy
{
    /// <summary>
    /// ID
    /// </summary>
    public int ID;

    /// <summary>
    /// 活动ID
    /// </summary>
    public int configID;

    /// <summary>
    /// 排序
    /// </summary>
    public int index;

    /// <summary>
    /// 折扣（百分比）
    /// </summary>
    public int discount;

    /// <summary>
    /// 花费
    /// </summary>
    public PropData price;

    /// <summary>
    /// 奖励
    /// </summary>
    public Dictionary<int, int> rewardProps;
}
