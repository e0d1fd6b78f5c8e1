/*
 * Binds a fixed pool of rows to a list of objects, showing one row per object and hiding the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_MaterialList : Item_GeneralList
{
	public override void Init(List<object> objectList)
	{
		for (int i = 0; i < csList.Count; i++)
		{
			csList[i].index = i;
			csList[i].gameObject.SetActive(objectList.Count > i);
			if(objectList.Count > i)
			{
				csList[i].Init(objectList[i]);
				// This is set after Init; the row's click lambda reads itemIntCB when it is
				// clicked, so it sees this value.
				csList[i].itemIntCB = new CallbackWithInt(ItemClicked);
			}
		}
		// topIndex and botIndex span the whole pool (0 to csList.Count-1), including hidden rows.
		topIndex = -1;
		botIndex = -1;
		if(csList.Count>0)
		{
			topIndex = csList[0].index;
			botIndex = csList[csList.Count-1].index;
		}
	}
}
