/*
 * Plain per-level record with an ID, level, value and exp, and no behavior.
 */
using System;
using UnityEngine;

public class WZXCAttributeConfig
{
    public int ID;
    public int level;
    public Int32 value;
    public int exp;

}
