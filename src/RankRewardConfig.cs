using System;
using System.Collections.Generic;

public class RankRewardConfig : IComparable
{
    public int ID;
    public int type;
    public int from;
    public int to;

    public Dictionary<int, int> reward;
    /// <summary>
    /// Equal lower bounds compare as 0. A null or non-RankRewardConfig argument throws.
    /// </summary>
    public int CompareTo(object obj)
    {
        RankRewardConfig RR = obj as RankRewardConfig;
        if (from < RR.from)
        {
            return -1;
        }
        else if (from == RR.from)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }
}
