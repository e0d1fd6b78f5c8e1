/*
 * Shows one Page_Create for each configured event ID, filled with the matching GameEvent from
 * player.gameEvents. Opening the panel calls InitEvent(-1) to rebuild every page. Each page's
 * createCB calls InitEvent with its own event ID, which refreshes only that page. Closing recycles
 * every page before the panel is removed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Factory:Panel
{
	public Image m_TitleImg;
	public Button[] m_Btn;
	public  List<UserAttribute> m_EventID;
	public List<Page_Create> m_CreateList;
	
	private List<GameEvent> eventDatas;
	
	public enum Operater:int
	{
		/// <summary>
		/// Goods takes 0 and Equipment 1; OperationClicked does nothing for either.
		/// </summary>
		Goods,
		Equipment,
		Close=10,
	}
	
	
//<summary>基础 第一次初始化面板时执行，在一个游戏循环完成</summary>
	public override void InitPanel ()
	{
		base.InitPanel();
			
		if(inited==false)
		{
			inited=true;
			//展示性
				//文本  颜色
				languageList = new List<string>();
		
				languageList.Add("战斗力：");
			for (int i = 0; i < m_CreateList.Count; i++) 
			{
				// Pages call InitEvent with their event ID to refresh their own entry.
				m_CreateList[i].createCB = InitEvent;
			}
			m_Btn[0].onClick.AddListener(delegate 
			{ 
				OperationClicked(10);
			});

			eventDatas = new List<GameEvent>();
		}
	
		m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text,"Title_GongFang",m_TitleImg);
		InitEvent(-1);
	}
	
	//<summary>基础 在面板初始化完成后执行 在面板每次打开时执行，在打开面板动画结束后完成</summary>
	public override void ShowPanel ()
	{
		base.ShowPanel();
	}

	//<summary>基础 在面板关闭完成后执行 在面板每次关闭时执行，在关闭面板动画结束后完成</summary>
	public override void RemovePanel ()
	{
		// Pages are recycled before the base removal runs.
		for (int i = 0; i < m_CreateList.Count; i++) 
		{
			m_CreateList[i].Recycle();
		}
		base.RemovePanel();
	}

	//<summary>基础 在面板隐藏时执行</summary>
	public override void HidePanel ()
	{
		base.HidePanel();
	}
	
	/// <summary>
	/// eventDatas[i] lines up with m_EventID[i] and m_CreateList[i]. With -1 every entry is
	/// rebuilt; with a real ID, only matching entries change. A missing event is logged, and a null
	/// is still stored and passed to the page.
	/// </summary>
	public void InitEvent(int eventID)
	{
		if(eventID == -1)
		{
			eventDatas.Clear();
		}
		for (int i = 0; i < m_EventID.Count; i++) 
		{
			if(eventID == -1 || eventID == (int)m_EventID[i])
			{
				GameEvent data = player.gameEvents.Find(o=>o.eventID == (int)m_EventID[i]);
				if(data == null)
				{
					Debug.LogError("找不到事件： " + m_EventID[i]);
				}
				if(eventDatas.Count>i)
				{
					eventDatas[i] = data;
				}
				else
				{
					eventDatas.Add(data);
				}
				if(m_CreateList.Count>i)
				{
					m_CreateList[i].Init(eventDatas[i]);
				}
			}
		}
	}
	
	public void OperationClicked(int index)
	{
		Operater active = (Operater)index;
		switch (active) 
		{
		case Operater.Goods:
			break;
		case Operater.Equipment:
			break;
		case Operater.Close:
			Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
			RemovePanel();
			break;
		}
	}
}
