/*
 * Fills a mail detail view from a MailData and reports button presses through clickCB: the first
 * button sends 1, the other two send 0. Mails with a configID build their body from a configured
 * template, and the others show their raw title and message. When the mail carries props, the view
 * shows the prop slots and picks a button by the rewarded flag. Clicking a prop slot shows a tip
 * for that prop, and MailReward pops up the reward tip under the second button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Page_Mail : MonoBehaviour 
{
	public CallbackWithInt clickCB;
	public Text[] m_Text;
	public Button[] m_Btn;
	public List<Item_Prop> m_PropList;
	MailData myData;

	bool init;
	public void Init (MailData mail)
	{
		if (!init)
		{
			init = true;
			m_Btn [0].onClick.AddListener (() => {clickCB(1);});
			m_Btn [1].onClick.AddListener (() => {clickCB(0);});
			m_Btn [2].onClick.AddListener (() => {clickCB(0);});
			m_Text [0].color = ColorDefine.colorBlackText;
			m_Text [1].color = ColorDefine.colorBlackText;
			m_Text [2].color = ColorDefine.colorWhiteText;
			m_Text [3].color = ColorDefine.colorWhiteText;
			m_Text [4].color = ColorDefine.colorGrayText;
			m_Text [5].color = ColorDefine.colorGrayText;
			m_Text [6].color = ColorDefine.colorGrayText;
		}
		myData = mail;
		m_Text [0].text = Game.Language.ConvertText ("BiaoTi") + ": ";
		// A nonzero configID marks a templated mail. Its message holds the '|'-separated values
		// that StringLoadValue puts into the configured content, so "10|Gold" supplies two values.
		if (mail.configID != 0)
		{
			MailConfig mailConfig = Game.Data.GetMailConfig ((int)myData.configID);
			m_Text [0].text += Game.Language.ConvertText (myData.title);
			List<string> propList = new List<string> ();
			string[] contents = myData.message.Split (new char[]{'|'});
			for (int i = 0; i < contents.Length; i++)
			{
				propList.Add (contents [i]);
			}
			m_Text [2].text = Game.Language.StringLoadValue (Game.Language.ConvertText (mailConfig.content), propList);
		}
		else 
		{
			m_Text [0].text += myData.title;
			m_Text [2].text = myData.message;
		}
		// ToLongTimeString gives only the time of day from the converted ticker, not the date.
		m_Text [1].text = Game.Language.ConvertText ("ShiJian") + ": " + Tools.GetTime (myData.ticker.ToString ()).ToLongTimeString ();
		m_Text [3].text = m_Text [2].text;
		m_Text [4].text = Game.Language.ConvertText ("LingQu");
		m_Text [5].text = Game.Language.ConvertText ("ShanChu");
		m_Text [6].text = Game.Language.ConvertText ("ShanChu");
		// The two message panels are exclusive: m_Text[2]'s panel is shown only with props, and
		// m_Text[3]'s panel, which shows the same text, only without them.
		m_Text [2].transform.parent.gameObject.SetActive (myData.props != null);
		m_Text [3].transform.parent.gameObject.SetActive (myData.props == null);
		if (myData.props != null) 
		{
			// The first button shows while rewarded is 0 and the second once it is nonzero, so
			// exactly one of the two is visible for a mail with props.
			m_Btn[0].gameObject.SetActive(myData.rewarded == 0);
			m_Btn[1].gameObject.SetActive(myData.rewarded != 0);
		}
		m_PropList [0].transform.parent.gameObject.SetActive (myData.props != null);
		if (myData.props != null) 
		{
			for (int i = 0; i < m_PropList.Count; i++) 
			{
				// Slots past props.Count are hidden. With 2 props and 4 slots, slots 0 and 1 show
				// and slots 2 and 3 do not.
				m_PropList[i].gameObject.SetActive(myData.props.Count > i);
				if (myData.props.Count > i) 
				{
					PropInfo prop = new PropInfo();
					prop.ID = myData.props[i].propID;
					prop.amount = myData.props[i].propAmount;
					prop.config = Game.Data.GetPropConfig(prop.ID);
					prop.propType = prop.config.type;
					// The slot index is echoed back to PropClicked, which uses it to index
					// myData.props.
					m_PropList[i].index = i;
					m_PropList[i].itemIntCB = new CallbackWithInt(PropClicked);
					m_PropList[i].Init(prop);
				}
			}
		}
	}

	public void PropClicked (int index)
	{
		if (myData.props != null && myData.props.Count > index) 
		{
			BoardCast.Instance.PropTip(myData.props[index].propID);
		}
	}

	public void MailReward (List<PropData> reward)
	{
		// The reward tip is created as a child of the second button's transform.
		Transform target = m_Btn [1].transform;
		Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward",1,target,ResourceType.UI).GetComponent<Tip_PropReward>().Init(reward);
	}
}
