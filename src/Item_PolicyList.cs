/*
 * Binds a list of PolicyData objects onto the pre-built row components by position and records
 * which indexes are now shown. Data beyond csList.Count is skipped, and rows beyond the data count
 * keep their old content.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_PolicyList : Item_GeneralList
{
    public override void Init(List<object> objectList)
    {
        for (int i = 0; i < objectList.Count; i++)
        {
            if (csList.Count > i)
            {
                csList[i].Init(objectList[i]);
                csList[i].index = i;
                csList[i].itemIntCB = ItemClicked;
            }
        }
        // topIndex and botIndex come from the first and last row components rather than from the
        // data count, and both stay -1 when there are no rows.
        topIndex = -1;
        botIndex = -1;
        if (csList.Count > 0)
        {
            topIndex = csList[0].index;
            botIndex = csList[csList.Count - 1].index;
        }
    }
}

public class PolicyData{
    public CommandType policyID;
    public int ticker;
}
