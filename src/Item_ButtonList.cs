/*
 * Initializes the panel buttons from mData, records the first and last indices, and switches every
 * button's notice subscription on or off together.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item_ButtonList : Item_GeneralList
{
    
    public List<PanelID> mData;

    public void Init()
    {
        // Turns off raycasting on the Image of the grid's parent, so that graphic no longer
        // catches clicks.
        mGrid.transform.parent.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
        for (int i = 0; i < mData.Count; i++)
        {
            if (csList.Count > i)
            {
                csList[i].Init(mData[i]);
                csList[i].index = i;
                csList[i].itemIntCB = ItemClicked;
            }
        }
        topIndex = -1;
        botIndex = -1;
        if (csList.Count > 0)
        {
            topIndex = csList[0].index;
            botIndex = csList[csList.Count - 1].index;
        }
    }

    /// <summary>
    /// 设置按钮的通知 添加/清除
    /// </summary>
    /// <param name="on"></param>
    public void UpdateStateOn(bool on)
    {
        // Every item must be an Item_Button; any other type makes the cast null and the call
        // throws.
        for (int i = 0; i < csList.Count; i++)
        {
            (csList[i] as Item_Button).UpdateStateOn(on);
            
        }
    }
}
