/*
 * Adapts the list to Item_HeroSelect slots, whose selection toggles arrive through ButtonClicked
 * instead of ItemClicked.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Item_HeroSelectList : Item_GeneralList
{
    public override void ItemClicked(int index)
    {
        if (itemIntCB != null)
        {
            itemIntCB(index);
        }
    }

    public override void ButtonClicked(ArrayList parameters)
    {
        if (itemArrCB != null)
        {
            itemArrCB(parameters);
        }

        var index = (int)parameters[0];
        var state = (ItemState)parameters[1];
        // The state sent is the slot's state at click time, so Normal becomes HighLight and
        // HighLight becomes Normal. parameters[0] is used as a position in csList, which equals
        // the data index while every data object has its own entry.
        if (csList.Count > index)
        {
            csList[index].SetState(state == ItemState.Normal ? ItemState.HighLight : ItemState.Normal);
        }
    }

    public override void HighLightState(int index)
    {
        for (int i = 0; i < csList.Count; i++)
        {
            // Matches by the entry's index field and only turns matches on; other entries keep
            // their state.
            if (csList[i].index == index)
            {
                csList[i].SetState(ItemState.HighLight);
            }
        }
    }

    public void SelectAmount(int amount)
    {
        for (int i = 0; i < csList.Count; i++)
        {
            (csList[i] as Item_HeroSelect).SelectAmount(amount);
        }
    }
}
