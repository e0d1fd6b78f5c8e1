/*
 * Configures a fixed pool of Item_Page tabs from four inspector lists, one per tab kind. It can
 * also forward notice subscription to every tab or show and hide single shop tabs. Row i is bound
 * to entry i of a list, and rows beyond a list's length are left untouched.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_PageList : Item_GeneralList
{
	public List<PropType> mData;
	public List<TaskType> mTaskData;
	public List<ShopType> mShopData;
	public List<MessageType> mMessageData;
	public void Init()
	{
		// The lists are applied in the order prop, task, shop, message. If more than one is
		// filled, later lists rebind the same leading rows, so the last non-empty list decides
		// those rows.
		if(mData.Count > 0)
		{
			for (int i = 0; i < mData.Count; i++)
			{
				if(csList.Count > i)
				{
					(csList[i] as Item_Page).InitAsPropType(mData[i]);
					csList[i].index = i;
					csList[i].itemIntCB = new CallbackWithInt(ItemClicked);
				}
			}
		}
		if(mTaskData.Count > 0)
		{
			for (int i = 0; i < mTaskData.Count; i++)
			{
				if(csList.Count > i)
				{
					(csList[i] as Item_Page).InitAsTaskType(mTaskData[i]);
					csList[i].index = i;
					csList[i].itemIntCB = new CallbackWithInt(ItemClicked);
				}
			}
		}
		if(mShopData.Count > 0)
		{
			for (int i = 0; i < mShopData.Count; i++)
			{
				if(csList.Count > i)
				{
					(csList[i] as Item_Page).InitAsShopType(mShopData[i]);
					csList[i].index = i;
					csList[i].itemIntCB = new CallbackWithInt(ItemClicked);
				}
			}
		}
		if(mMessageData.Count > 0)
		{
			for (int i = 0; i < mMessageData.Count; i++)
			{
				if(csList.Count > i)
				{
					(csList[i] as Item_Page).InitAsMessageType(mMessageData[i]);
					csList[i].index = i;
					csList[i].itemIntCB = new CallbackWithInt(ItemClicked);
				}
			}
		}
		topIndex = -1;
		botIndex = -1;
		if(csList.Count>0)
		{
			topIndex = csList[0].index;
			botIndex = csList[csList.Count-1].index;
		}
	}

	public void UpdateStateOn(bool on)
	{
		// This forwards to every pooled tab; a tab whose player is null ignores it.
		for (int i = 0; i < csList.Count; i++)
		{
			(csList[i] as Item_Page).UpdateStateOn(on);
		}
	}

	public void SetShopActive(int shopType,bool on)
	{
		if(mShopData.Count > 0)
		{
			// A shop type's position in mShopData is its row index. A missing type (-1) or one
			// beyond the pool is ignored.
			int i =  mShopData.FindIndex(o=>(int)o == shopType);
			if(i != -1 && csList.Count > i)
			{
				csList[i].gameObject.SetActive(on);
			}
		}
	}
}
