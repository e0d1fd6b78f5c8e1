/*
 * Gives each list item the GameEvent whose eventID equals the numeric value of the UserAttribute
 * at the same position in mData, then records the first and last item indices, or -1 for an empty
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item_AimList : Item_GeneralList
{
    public List<UserAttribute> mData;

    public void Init(List<GameEvent> gameEvents)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            if (csList.Count > i)
            {
                GameEvent myData = gameEvents.Find(o => o.eventID == (int)mData[i]);
                // A missing event is only logged; the item is still given null.
                if(myData == null)
                {
                    Debug.LogError(mData[i]);
                }
                csList[i].Init(myData);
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
}
