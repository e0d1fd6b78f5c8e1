/*
 * Lets the player fill a row of slots, one per entry in heroIDs, from a hero list. A slot value of
 * 0 means empty. Init keeps two copies of the IDs: selectHeroIDs is edited, and startHeroIDs is
 * returned on close to discard changes. Init also orders the heroes, fills the list and marks the
 * preselected ones. Picking in the list fills the first empty slot or clears the hero's slot, and
 * clicking a slot empties it and tells the list. Every change recounts through SelectHeroAmount.
 * Confirm returns selectHeroIDs only when every slot is filled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Page_HeroSelect : MonoBehaviour
{
	/// <summary>
	/// Values match the numbers bound to the buttons in Init.
	/// </summary>
	private enum Operater
	{
		Confirm = 1,
		Close = 10
	}

	public CallbackWithArray removeCB;

	public Text[] mText;

	public Button[] mBtn;

	public Item_HeroSelectList m_HeroList;

	public List<Item_HeroSelect> m_SelectList;

	private List<HeroInfo> heroDatas;

	private List<int> startHeroIDs;

	private List<int> selectHeroIDs;

	private bool inited;

	public void Init(List<HeroInfo> data, List<int> heroIDs)
	{
		if (!inited)
		{
			inited = true;
			mText[0].color = ColorDefine.colorGrayText;
			mText[1].color = ColorDefine.colorWhiteText;
			mText[2].color = ColorDefine.colorWhiteText;
			mText[3].color = ColorDefine.colorWhiteText;
			m_HeroList.itemArrCB = HeroOperaterClicked;
			mBtn[0].onClick.AddListener(delegate
			{
				OperacterClicked(10);
			});
			mBtn[1].onClick.AddListener(delegate
			{
				OperacterClicked(1);
			});
			for (int i = 0; i < m_SelectList.Count; i++)
			{
				m_SelectList[i].index = i;
				// Each slot reports its own position, which indexes selectHeroIDs.
				m_SelectList[i].itemIntCB = SelectHeroClicked;
			}
			heroDatas = new List<HeroInfo>();
			selectHeroIDs = new List<int>();
			startHeroIDs = new List<int>();
		}
		mText[1].text = Game.Language.ConvertText("DiYiLun");
		mText[2].text = Game.Language.ConvertText("DiErLun");
		mText[3].text = Game.Language.ConvertText("DiSanLun");
		selectHeroIDs.Clear();
		startHeroIDs.Clear();
		for (int i = 0; i < heroIDs.Count; i++)
		{
			selectHeroIDs.Add(heroIDs[i]);
			startHeroIDs.Add(heroIDs[i]);
		}
		heroDatas.Clear();
		for (int i = 0; i < data.Count; i++)
		{
			heroDatas.Add(data[i]);
		}
		// Sorts with HeroInfo's own comparison. Heroes with nonzero state are then moved to the
		// end.
		heroDatas.Sort();
		List<HeroInfo> dieList = heroDatas.FindAll((HeroInfo o) => o.state != 0);
		if (dieList.Count > 0)
		{
			List<int> dieIndexes = new List<int>();
			for (int i = 0; i < dieList.Count; i++)
			{
				int dieIndex = heroDatas.FindIndex((HeroInfo o) => o.ID == dieList[i].ID);
				dieIndexes.Add(dieIndex);
			}
			// Removing from the highest index first keeps the lower indexes valid. With such
			// heroes at 1 and 3, hero 3 moves to the end first, then hero 1, so they end up in
			// reverse of their sorted order.
			dieIndexes.Reverse();
			for (int i = 0; i < dieIndexes.Count; i++)
			{
				HeroInfo item = heroDatas[dieIndexes[i]];
				heroDatas.RemoveAt(dieIndexes[i]);
				heroDatas.Add(item);
			}
		}
		List<object> heroObjs = new List<object>();
		for (int i = 0; i < heroDatas.Count; i++)
		{
			heroObjs.Add(heroDatas[i]);
		}
		m_HeroList.Init(heroObjs);
		// Each nonzero ID must be present in heroDatas. Its row is passed to the list as clicked
		// from Normal, then shown in slot i.
		for (int i = 0; i < selectHeroIDs.Count; i++)
		{
			if (selectHeroIDs[i] != 0)
			{
				int heroIndex = heroDatas.FindIndex((HeroInfo o) => o.ID == selectHeroIDs[i]);
				m_HeroList.ButtonClicked(new ArrayList
				{
					heroIndex,
					ItemState.Normal
				});
				m_SelectList[i].Init(heroDatas[heroIndex]);
			}
			else
			{
				m_SelectList[i].Init(null);
			}
		}
		SelectHeroAmount();
	}

	public void HeroOperaterClicked(ArrayList parameters)
	{
		int index = (int)parameters[0];
		// parameters are the row index and the row's state.
		ItemState itemState = (ItemState)parameters[1];
		int heroID = heroDatas[index].ID;
		switch (itemState)
		{
		case ItemState.Normal:
		{
			// Normal puts the hero in the first empty slot. When every slot is full, nothing
			// changes.
			for (int i = 0; i < selectHeroIDs.Count; i++)
			{
				if (selectHeroIDs[i] == 0)
				{
					selectHeroIDs[i] = heroID;
					int heroIndex = heroDatas.FindIndex((HeroInfo o) => o.ID == selectHeroIDs[i]);
					m_SelectList[i].Init(heroDatas[heroIndex]);
					break;
				}
			}
			break;
		}
		case ItemState.HighLight:
		{
			// HighLight empties whichever slot holds this hero.
			for (int i = 0; i < selectHeroIDs.Count; i++)
			{
				if (selectHeroIDs[i] == heroID)
				{
					selectHeroIDs[i] = 0;
					m_SelectList[i].Init(null);
					break;
				}
			}
			break;
		}
		}
		SelectHeroAmount();
	}

	public void SelectHeroClicked(int index)
	{
		// An out-of-range slot is ignored. A filled slot tells the list to reset that hero's row,
		// then empties the slot. An empty slot only recounts.
		if (selectHeroIDs.Count > index && m_SelectList.Count > index)
		{
			int heroID = selectHeroIDs[index];
			if (heroID != 0)
			{
				int index2 = heroDatas.FindIndex((HeroInfo o) => o.ID == heroID);
				m_HeroList.ButtonClicked(new ArrayList
				{
					index2,
					ItemState.HighLight
				});
				m_SelectList[index].Init(null);
				selectHeroIDs[index] = 0;
			}
			SelectHeroAmount();
		}
	}

	public void SelectHeroAmount()
	{
		// Counts filled slots for the list, e.g. slots [12, 0, 7] give 2.
		int selectAmount = 0;
		for (int i = 0; i < selectHeroIDs.Count; i++)
		{
			if (selectHeroIDs[i] != 0)
			{
				selectAmount++;
			}
		}
		m_HeroList.SelectAmount(selectAmount);
	}

	public void OperacterClicked(int index)
	{
		switch ((Operater)index)
		{
		case Operater.Confirm:
		{
			Controller.Instance.sound.PlayClickSound();
			for (int i = 0; i < selectHeroIDs.Count; i++)
			{
				// Any empty slot blocks Confirm with a message.
				if (selectHeroIDs[i] == 0)
				{
					BoardCast.Instance.BoardMessage("QingXuanSanWeiChuZhengDeWuJiang", BoardType.Self);
					return;
				}
			}
			if (removeCB != null)
			{
				// Passes the selectHeroIDs list object itself, not a copy.
				removeCB(new ArrayList
				{
					selectHeroIDs
				});
			}
			break;
		}
		case Operater.Close:
			Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
			if (removeCB != null)
			{
				// Close returns the IDs Init received, so edits are discarded.
				removeCB(new ArrayList
				{
					startHeroIDs
				});
			}
			break;
		}
	}
}
