/*
 * Binds serialized SystemButtonInfo entries to Item_System rows by index and passes the badge
 * subscription switch to each row.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item_SystemList : Item_GeneralList
{
    public List<SystemButtonInfo> mData;

    public void Init()
    {
        for (int i = 0; i < mData.Count; i++)
        {
            // Surplus data entries or rows stay unpaired.
            if (csList.Count > i)
            {
                csList[i].Init(mData[i]);
                csList[i].itemIntCB = new CallbackWithInt(ItemClicked);
            }
        }
    }

    public void UpdateStateOn(bool on)
    {
        // Every csList entry must be an Item_System, because `as` yields null otherwise.
        for (int i = 0; i < csList.Count; i++)
        {
            (csList[i] as Item_System).UpdateStateOn(on);
        }
    }
}

[System.Serializable]
public class SystemButtonInfo
{
    public string image;
    public string text;
    public PanelID panelID;
}
