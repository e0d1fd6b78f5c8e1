/*
 * Plain record for one timing rule: ID, type, parameters, an int list and a linked event ID. This
 * class never computes totalTime from parameter2.
 */
using System.Collections.Generic;

public class EventTimeConfig
{
    public int timeID;
    public string describe;

    public int type;

    public int parameter1;
    public List<int> intList;
    /// <summary>
    /// 时长，单位：分钟
    /// </summary>
    public int parameter2;
    /// <summary>
    /// 总持续时间(seconds)
    /// </summary>
    public int totalTime;

    public int eventID;
}
