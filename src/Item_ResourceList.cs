/*
 * Binds the configured mData resource types onto the row components by position, and refreshes
 * only the rows whose type matches a changed prop ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_ResourceList : Item_GeneralList
{
    public List<PropType> mData;

    public void Init()
    {
        for (int i = 0; i < mData.Count; i++)
        {
            if (csList.Count > i)
            {
                csList[i].index = i;
                csList[i].Init(mData[i]);
                csList[i].itemIntCB = ItemClicked;
            }
        }
    }


    public void ResourceUpdate(int propID) {
        for (int i = 0; i < mData.Count; i++)
        {
            // Rows are matched by their position in mData, so csList must line up with mData and
            // hold Item_Resource components.
            if ((int)mData[i] == propID) {
                (csList[i] as Item_Resource).ResourceUpdate();
            }
        }
    }
}
