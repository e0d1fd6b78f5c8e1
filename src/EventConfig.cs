/*
 * Plain record for one event: its type fields and linked config IDs, prop cost and reward
 * dictionaries, a position ID, and display name and description text.
 */
using System.Collections.Generic;

public class EventConfig
{
    public int eventID;
    /// <summary>
    /// 首次降临区域Or每日区域Or特定时间区域Or特定次数
    /// </summary>
    public int type;

    /// <summary>
    /// 对应区域类型
    /// </summary>
    public int type2;

    public int connectID;
    public int timeConfigID;
    public int countConfigID;
    public Dictionary<int, int> propCost;
    public Dictionary<int, int> propReward;
    public int positionID;
    public string name;
    public string describe;
}
