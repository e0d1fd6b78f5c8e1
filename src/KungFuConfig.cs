/*
 * KungFuConfig turns a static config into a KungFu at a given level, and GrowGroup computes the
 * leveled attribute value.
 */
using System;
using UnityEngine;

public class KungFuConfig
{
    public int ID;
    public string name;
    public string describe;
    public string sprite;

    public GrowGroup grow;

    public KungFu ConvertToKungFu(int level)
    {
        // The KungFu gets its own copy of grow, so the attriAmount that CalculateValue writes
        // never changes the shared config's GrowGroup.
        KungFu cf = new KungFu { level = level, ID = ID, grow = grow.Copy() };
        cf.grow.CalculateValue(level);
        return cf;
    }
}


[Serializable]
public class GrowGroup
{
    public int attriID;
    public int initeAmount;
    public int addPerLevel;
    public int addMuiltLevel;
    public int maxLevel;

    public int attriAmount;

    public int CalculateValue(int level)
    {
        // Quadratic growth. For example, level 3 with addMuiltLevel 2, addPerLevel 5 and
        // initeAmount 10 gives 9*2 + 3*5 + 10 = 43. maxLevel is not applied here.
        attriAmount = level * level * addMuiltLevel + level * addPerLevel + initeAmount;
        return attriAmount;
    }

    public GrowGroup Copy()
    {
        // The clone is shallow, but every field is an int, so the copy is fully independent.
        return (GrowGroup)MemberwiseClone();
    }
}

public class DropDetail 
{
    public int postion;
    public int boxID;
    public int probability;
}
