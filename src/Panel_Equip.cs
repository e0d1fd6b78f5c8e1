/*
 * Lets the player move equipment between an unequipped list and five slots. equipDatas is kept
 * sorted and in step with m_PropList index for index. equipOnDatas holds the slots, where slot
 * position p sits at index p-1. InitEquip rebuilds both from player.equipsOn and player.equips
 * each time the panel opens. Clicking a list item or a slot opens Page_Equip, which calls back
 * into OperationClicked. Taking an item on or off moves its data, updates equipOnEnd, recomputes
 * the totals in EquipAttribute and sends the whole equipOnEnd map. Selling waits for the EquipSell
 * callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Equip:Panel
{
	public Image m_TitleImg;
	public Text[] m_Text;
	public Button[] m_Btn;
	public Item_ButtonList m_ButtonList;
	public Item_PropList m_PropList;
	
	public List<Transform> m_NoneList;
	public List<Item_Equip> m_EquipList;
	
	public Dictionary<int,int> mEquip = new Dictionary<int, int>();
	
	public Page_Equip m_PageEquip;
	private List<PropData> equipDatas;
	private List<PropData> equipOnDatas;

	/// <summary>
	/// Per slot, the prop type of the equipped item, or 0 when the slot is empty; passed to
	/// Page_Equip.
	/// </summary>
	public List<int> equipSet;
	
	/// <summary>
	/// A list index after ItemClicked but a slot index after EquipClicked; -1 after InitEquip.
	/// </summary>
	private int selectEquipIndex;
	public enum Operater:int
	{
		TakeOn=1,
		TaskOff,
		Sell,
		Close=10,
		Confirm=11,
		Cancel=12,
	}
	
	public Dictionary<int,int> equipOnStart;
	/// <summary>
	/// Slot position to item ID. Taking an item off sets that slot's entry to 0.
	/// </summary>
	public Dictionary<int,int> equipOnEnd;
	
	//============函数============//	
	//<summary>基础 第一次初始化面板时执行，在一个游戏循环完成</summary>
	public override void InitPanel ()
	{
		base.InitPanel();
		if(inited==false)
		{
			inited=true;
			//展示性
				//文本  颜色
				m_PageEquip.removeCB = OperationClicked;
				m_ButtonList.itemIntCB = ButtonClicked;
				m_ButtonList.Init();

				m_PropList.itemIntCB = ItemClicked;
				
				for (int i = 0; i < m_Text.Length; i++) {
					m_Text[i].color = ColorDefine.colorOrangeText;
				}
				
				//数据性
				
				m_Btn[0].onClick.AddListener(delegate 
				{ 
					OperationClicked(10);
				});
			
				equipDatas = new List<PropData>();
				equipOnDatas = new List<PropData>();
				
				equipOnStart = new Dictionary<int, int>();
				equipOnEnd = new Dictionary<int, int>();
				equipSet = new List<int>();
		}
		m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text,"Title_BuDui",m_TitleImg);
		
		// The steps below run on every open, after the one-time setup.
		m_ButtonList.UpdateStateOn(true);
		m_ButtonList.ItemClicked(1);
		InitEquip();
		m_PageEquip.gameObject.SetActive(false);
	}
		
	//<summary>基础 在面板初始化完成后执行 在面板每次打开时执行，在打开面板动画结束后完成</summary>
	public override void ShowPanel ()
	{
		base.ShowPanel();
	}

	//<summary>基础 在面板关闭完成后执行 在面板每次关闭时执行，在关闭面板动画结束后完成</summary>
	public override void RemovePanel ()
	{
		m_ButtonList.UpdateStateOn(false);
		base.RemovePanel();
	}

	//<summary>基础 在面板隐藏时执行</summary>
	public override void HidePanel ()
	{
		base.HidePanel();
	}

	/// <summary>逻辑型 面板事件 </summary>
	public override void OnTimeUpdate(float deltaTime)
	{
	}
	
	public void InitEquip()
	{
		selectEquipIndex = -1;
		equipOnStart.Clear();
		equipOnEnd.Clear();
		// Both maps get their own entries, so later edits to equipOnEnd do not touch
		// player.equipsOn.
		foreach (int type in player.equipsOn.Keys) 
		{
			equipOnStart.Add(type,player.equipsOn[type]);
			equipOnEnd.Add(type,player.equipsOn[type]);
		}
		
		equipDatas.Clear();
		foreach (PropData data in player.equips.Values) 
		{
			// An item counts as equipped when its ID appears as a value in equipsOn; equipped
			// items stay out of the list.
			if(!player.equipsOn.ContainsValue(data.ID))
			{
				equipDatas.Add(data);
			}
		}
		
		// The sort order sets the list indices that ItemClicked and TakeOn rely on.
		equipDatas.Sort();
		
		
		List<object> scrollDatas = new List<object>();
		
		for (int i = 0; i < equipDatas.Count; i++) 
		{
			scrollDatas.Add(equipDatas[i]);
		}
		
		m_PropList.Init(scrollDatas);
		mEquip = player.equipsOn;
		
		equipOnDatas.Clear();
		// Slot keys run from 1 to 5. A slot stays null if it is empty or if its ID is missing from
		// player.equips.
		for (int i = 1; i <= 5; i++) 
		{
			equipOnDatas.Add(null);
			if(player.equipsOn.ContainsKey(i) && player.equips.ContainsKey(player.equipsOn[i]))
			{
				equipOnDatas[i-1] = player.equips[player.equipsOn[i]];
			}
		}

		equipSet.Clear();
		for (int i = 0; i < equipOnDatas.Count; i++) 
		{
			// The guards tolerate UI lists shorter than five entries.
			if(m_NoneList.Count>i)
				m_NoneList[i].gameObject.SetActive(equipOnDatas[i] == null);
			equipSet.Add(0);
			if(m_EquipList.Count>i)
			{
				m_EquipList[i].gameObject.SetActive(equipOnDatas[i] != null);
				m_EquipList[i].index = i;
				m_EquipList[i].itemIntCB = EquipClicked;
				if(equipOnDatas[i]!=null)
				{
					equipSet[i] = Game.Data.GetPropConfig(equipOnDatas[i].propID).type;
					m_EquipList[i].Init(equipOnDatas[i]);
				}
			}
		}
		EquipAttribute();

		m_Text[0].text = Game.Language.ConvertText("BingLi")+": "+player.PropAmount(4);
		m_Text[1].text = Game.Language.ConvertText("XunLianDu")+": "+player.PropAmount(7);
	}
	
	public void ItemClicked(int index)
	{
		selectEquipIndex = index;
		// m_PropList was built from equipDatas in the same order, so its index selects the same
		// item.
		PropData data = equipDatas[selectEquipIndex];
		if(data.newItem)
		{
			player.EquipView(data.ID, false);
		}
		m_PageEquip.Init(data,false,equipSet);
		m_PageEquip.gameObject.SetActive(true);
	}
	
	public void EquipClicked(int index)
	{
		selectEquipIndex = index;

		PropData data = equipOnDatas[selectEquipIndex];
		
		m_PageEquip.Init(data,true,equipSet);
		m_PageEquip.gameObject.SetActive(true);
	}
	
	public void EquipAttribute()
	{
		Dictionary<int,int> attribute = new Dictionary<int, int>();
		// All eight keys are seeded with 0 so the lookups below do not throw when no equipped item
		// adds to them.
		attribute.Add(2001101,0);
		attribute.Add(2001102,0);
		attribute.Add(2001201,0);
		attribute.Add(2001202,0);
		attribute.Add(2001301,0);
		attribute.Add(2001302,0);
		attribute.Add(2001401,0);
		attribute.Add(2001402,0);
		for (int i = 0; i < equipOnDatas.Count; i++) 
		{
			if(equipOnDatas[i]!=null)
			{
				foreach (int buff in equipOnDatas[i].attribute.Keys) 
				{
					BuffConfig buffConfig = Game.Data.GetBuffConfig(buff);
					if(buffConfig != null)
					{
						
						// Values are summed under the buff config's addKey, not under the buff ID
						// itself; buffs with no config are skipped.
						int key = buffConfig.addKey;
						if(!attribute.ContainsKey(key))
						{
							attribute.Add(key,0);
						}
						attribute[key] += equipOnDatas[i].attribute[buff];
					}
				}
			}
		}
		
		
		Dictionary<int,int> add = new Dictionary<int, int>();
		// Each shown stat is a base multiplied by (1 + second value / 100) and then truncated. For
		// example, a base of 120 and a second value of 25 give 150.
		add.Add(2,(int)(attribute[2001101]*(1+attribute[2001102]/100f)));
		add.Add(3,(int)(attribute[2001201]*(1+attribute[2001202]/100f)));
		add.Add(4,(int)(attribute[2001301]*(1+attribute[2001302]/100f)));
		add.Add(5,(int)(attribute[2001401]*(1+attribute[2001402]/100f)));
		
		m_Text[2].text = Game.Language.ConvertText("Attribute-2001101-Name")+":"+add[2];
		m_Text[3].text = Game.Language.ConvertText("Attribute-2001201-Name")+":"+add[3];
		m_Text[4].text = Game.Language.ConvertText("Attribute-2001301-Name")+":"+add[4];
		m_Text[5].text = Game.Language.ConvertText("Attribute-2001401-Name")+":"+add[5];
	}
	
	public void ButtonClicked(int index)
	{
		Controller.Instance.sound.PlayClickSound();
		
		// For Hero and Battle, the target panel is passed in parameters before closing; other
		// buttons do nothing.
		PanelID button = m_ButtonList.mData[index];
		switch (button) {
		case PanelID.Panel_Hero:
			parameters = new ArrayList();
			parameters.Add(button);
			RemovePanel();
			break;
		case PanelID.Panel_Battle:
			parameters = new ArrayList();
			parameters.Add(button);
			RemovePanel();
			break;
		default:
			break;
		}
	}
	
	public void OperationClicked(int index)
	{
		Operater active = (Operater)index;
		switch (active) 
		{
		case Operater.TakeOn:
			Controller.Instance.sound.PlayClickSound();
			
			PropData takeOn = equipDatas[selectEquipIndex];
			
			// The item is removed from the data and from the view at the same index, so the two
			// stay aligned.
			equipDatas.RemoveAt(selectEquipIndex);
			m_PropList.RemoveItem(selectEquipIndex);
			PropConfig propConfig = Game.Data.GetPropConfig(takeOn.propID);
			// An occupied slot sends its old item back to the list, re-sorted and inserted at its
			// new sorted index.
			if(equipOnDatas[propConfig.position-1] != null)
			{
				PropData replace = equipOnDatas[propConfig.position-1];
				equipDatas.Add(replace);
				equipDatas.Sort();
				int index2 = equipDatas.FindIndex(o=>o.ID == replace.ID) ;
				m_PropList.AddItem(index2,replace);
			}
			equipOnDatas[propConfig.position-1] = takeOn;
			equipSet[propConfig.position-1] = propConfig.type;
			m_NoneList[propConfig.position-1].gameObject.SetActive(false);
			m_EquipList[propConfig.position-1].gameObject.SetActive(true);
			m_EquipList[propConfig.position-1].Init(takeOn);
			// Slots already present in equipsOn at open are updated; a slot missing from that map
			// is added.
			if(equipOnEnd.ContainsKey(propConfig.position))
			{
				equipOnEnd[propConfig.position] = takeOn.ID;
			}
			else
			{
				equipOnEnd.Add(propConfig.position, takeOn.ID);
			}
			
			m_PageEquip.gameObject.SetActive(false);
			EquipAttribute();
			// The full map is sent each time, with no callback, so the server result is not
			// handled here.
			UILogic.Instance.Request_EquipmentChange(equipOnEnd,null);
			break;
		case Operater.Sell:
			Controller.Instance.sound.PlayClickSound();
			
			PropData equip = equipDatas[selectEquipIndex];
			// Nothing changes locally until EquipSell confirms.
			UILogic.Instance.Request_PropRecycle(equip.ID,1,new CallbackWithArray(EquipSell));
			break;
		case Operater.TaskOff:
			Controller.Instance.sound.PlayClickSound();

			// Read by slot index from EquipClicked, but the slot cleared below comes from the
			// item's configured position.
			PropData taskOff = equipOnDatas[selectEquipIndex];
			
			equipDatas.Add(taskOff);
			equipDatas.Sort();
			int index3 = equipDatas.FindIndex(o=>o.ID == taskOff.ID) ;
			m_PropList.AddItem(index3,taskOff);
			
			PropConfig taskOffPropConfig = Game.Data.GetPropConfig(taskOff.propID);
			equipOnDatas[taskOffPropConfig.position-1] = null;
			equipSet[taskOffPropConfig.position-1] = 0;
			m_NoneList[taskOffPropConfig.position-1].gameObject.SetActive(true);
			m_EquipList[taskOffPropConfig.position-1].gameObject.SetActive(false);
			// A slot missing from the map stays missing instead of being set to 0.
			if(equipOnEnd.ContainsKey(taskOffPropConfig.position))
			{
				equipOnEnd[taskOffPropConfig.position] = 0;
			}
			
			m_PageEquip.gameObject.SetActive(false);
			EquipAttribute();
			UILogic.Instance.Request_EquipmentChange(equipOnEnd,null);
			break;
		case Operater.Close:
			
			Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
			// The first Close only hides the detail page; the next one leaves for Panel_Main.
			if(m_PageEquip.gameObject.activeSelf)
			{
				m_PageEquip.gameObject.SetActive(false);
				return;
			}
			parameters = new ArrayList();
			parameters.Add(PanelID.Panel_Main);
			RemovePanel();
			break;
		case Operater.Confirm:
		case Operater.Cancel:
			break;
		}
	}
	
	public void EquipSell(ArrayList parameters)
	{
		GenerError error = (GenerError)parameters[0];
		
		// Only a zero error code removes the item. parameters[1] is the sold ID, and parameters[2]
		// says whether to show a reward tip.
		if(error == 0)
		{
			int equipID = (int)parameters[1];
			int equipIndex = equipDatas.FindIndex(o=>o.ID == equipID);
			if(equipIndex != -1)
			{
				equipDatas.RemoveAt(equipIndex);
				m_PropList.RemoveItem(equipIndex);
			}
			if(equipIndex == selectEquipIndex)
			{
				if(m_PageEquip.gameObject.activeSelf)
					m_PageEquip.gameObject.SetActive(false);
			}

			if((bool)parameters[2])
			{
				Transform parent = m_PageEquip.mBtn[2].transform;
				// The reward tip is placed under the detail page's third button and filled from
				// player.LastReward().
				Manager_Character.Instance.CreateUIItem("UI/NItem/","Tip_PropReward",1,parent,ResourceType.UI).GetComponent<Tip_PropReward>().Init(player.LastReward());
			}
		}
	}
}
