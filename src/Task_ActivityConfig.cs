/*
 * Task aim and task config records. Manager_Activity uses TaskAim.type as a record-type key and
 * TaskAim.N as the goal.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 任务目标
/// </summary>
[Serializable]
public class TaskAim
{
    public int type;
    public int M;
    public int N;
}

public class TaskConfig
{
    public int ID;
    public int type;
    public int groupID;
    public int minLevel;
    public int maxLevel;
    public int percentage;

    public int preTaskID;

    public string sprite;
    public string describe;
    public int describeType;

    public TaskAim taskAim;

    public int gold;
    public int diamond;
    /// <summary>
    /// Starts as an empty list, so it is non-null unless replaced.
    /// </summary>
    public List<int> drops = new List<int>();

    public TaskInfo ConfigToInfo()
    {
        return new TaskInfo();
    }
}
