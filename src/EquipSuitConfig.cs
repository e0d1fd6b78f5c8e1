/*
 * Plain record for one suit entry: a suit ID, an equip count, an attribute dictionary and a
 * description.
 */
using System.Collections.Generic;

/// <summary>
/// 装备属性配置
/// </summary>
public class EquipSuitConfig
{
    public int     ID;

    public int     suitID;
    public int     equipNumber;

    public Dictionary<int, int> attribute;

    public string describe;
}
