/*
 * Shows a message with a single confirm button, either from plain content text (ReloadData) or,
 * through ShopBuy, as a list of the props whose amount grew. ShopBuy also stores those props in
 * propReward. The button calls OperationClicked(11), which closes the panel, plays a click and, if
 * propReward holds items, spawns a Tip_PropReward under the button before clearing the list. The
 * button listener is attached only inside InitPanel, so InitPanel must run before the button does
 * anything.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Confirm:Panel
{
	public Text[] m_Text;
	public Button[] m_Btn;
	
	//============函数============//	
	//<summary>基础 第一次初始化面板时执行，在一个游戏循环完成</summary>
	public override void InitPanel ()
	{
		base.InitPanel();
		// The inited guard adds the listener only once, so reopening the panel does not make one
		// click run OperationClicked several times.
		if(inited==false)
		{
			inited=true;
			//展示性
				//文本  颜色
				m_Btn[0].onClick.AddListener(delegate 
				{ 
					OperationClicked(11);
				});
				m_Text[0].color = ColorDefine.colorWhiteText;
		}
	}
		
	//<summary>基础 在面板初始化完成后执行 在面板每次打开时执行，在打开面板动画结束后完成</summary>
	public override void ShowPanel ()
	{
		base.ShowPanel();
	}

	//<summary>基础 在面板关闭完成后执行 在面板每次关闭时执行，在关闭面板动画结束后完成</summary>
	public override void RemovePanel ()
	{
		base.RemovePanel();
	}

	//<summary>基础 在面板隐藏时执行</summary>
	public override void HidePanel ()
	{
		base.HidePanel();
	}

	//<summary>逻辑型 面板事件</summary>
	public override void OnTimeUpdate(float deltaTime)
	{
	}
	
	/// <summary>
	/// 加载面板文字
	/// </summary>
	/// <param name="content">Content.</param>
	public override void ReloadData(string content)
	{
		m_Text[0].text = "<Color=#fbe8bf>";
		m_Text[0].text += content;
		m_Text[0].text += "</Color>";
		
		m_Text[1].text = Game.Language.ConvertText("QueDing");
	}
		
	private List<PropData> propReward = new List<PropData>();
	public void ShopBuy(int shopID,List<PropData> props)
	{
		List<string> language = new List<string>();
		// Cleared first so that a second ShopBuy does not pile its rewards onto the earlier ones.
		propReward.Clear();
		string shop = "";
		// diffCount is the number of entries that will be listed, so the loop knows which entry is
		// last and gets no trailing comma. For gains of 2, 0 and 5 it is 2, and shop becomes "
		// A*2, C*5".
		int diffCount = props.FindAll(o=>o.propAmount > o.lastNumber).Count;
		int diff = 0;
		for (int i = 0; i < props.Count; i++) 
		{
			PropConfig propConfig = Game.Data.GetPropConfig(props[i].propID);
			if(props[i].propAmount - props[i].lastNumber > 0)
			{
				shop += " "+Game.Language.ConvertText(propConfig.name)+"*";
				shop += (props[i].propAmount - props[i].lastNumber);
				diff++;
				if(diff != diffCount)
				{
					shop+=",";
				}
				propReward.Add(props[i]);
			}
		}
		
		language.Add(shop);
		
		m_Text[0].text = "<Color=#fbe8bf>";
		// The whole joined list goes into the template as one substitution value.
		m_Text[0].text += Game.Language.StringLoadValue(Game.Language.ConvertText("ChongZhiChengGongTiShi"),language);
		m_Text[0].text += "</Color>";
		
		m_Text[1].text = Game.Language.ConvertText("QueDing");
	}

	/// <summary>
	/// Cancel takes 12 by auto-increment, but OperationClicked handles only Confirm.
	/// </summary>
	private enum Operater : int
	{
		Confirm=11,
		Cancel,
	}
	public void OperationClicked(int operater)
	{
		Operater active = (Operater)operater;
		switch (active) 
		{
		case Operater.Confirm:
			RemovePanel();
			Controller.Instance.sound.PlayClickSound();
			// propReward is empty after ReloadData or a clear, so a plain message shows no reward
			// tip.
			if(propReward.Count>0)
			{
				Transform parent = m_Btn[0].transform;
				Manager_Character.Instance.CreateUIItem("UI/NItem/","Tip_PropReward",1,parent,ResourceType.UI).GetComponent<Tip_PropReward>().Init(propReward);
				// Cleared after Init so that a later confirm without a new ShopBuy shows no tip.
				propReward.Clear();
			}
			break;
		}
	}
}
