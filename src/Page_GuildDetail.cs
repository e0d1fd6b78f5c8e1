/*
 * Shows the player's own guild (name, leader, member count, notice and member list) and lets the
 * player edit the notice, leave or disband, kick a member or run operation 7 on one. Init moves
 * the player's own entry to the front of the guild's member list, which changes the passed
 * GuildData, and then fills the list. Buttons and the input field route through OperaterClicked by
 * operation number. Confirmations come back from a Tip_SpeedUp popup through its removeCB into
 * SelectionClicked or OperaterClicked, which send the server requests. GuildNotice and
 * GuildOperation handle the replies and report to the owning panel through removeCB. Init must run
 * before any handler, because they all read myData, me and player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Page_GuildDetail : MonoBehaviour
{
	/// <summary>
	/// Called with 3 after a notice update or operation 7 succeeds, and with 0 after operation 5 or
	/// 8 succeeds.
	/// </summary>
	public CallbackWithInt removeCB;

	public Text[] mText;

	public Button[] mBtn;

	public InputField mInput;

	public Item_GeneralList m_MemberList;

	public Transform m_TipOperation;

	/// <summary>
	/// Guards the one-time setup, so Init can run on every showing without adding listeners twice
	/// or rebuilding noticeCost.
	/// </summary>
	private bool inited;

	private PlayerData player;

	private GuildData myData;

	private EventConfig noticeEvent;

	/// <summary>
	/// One entry per prop that event config 131 charges. lastNumber is refreshed from the player's
	/// holdings when the notice popup opens and is checked on confirm.
	/// </summary>
	private List<PropData> noticeCost;

	/// <summary>
	/// The player's own member entry. Its position picks between the two leave texts, tip IDs and
	/// request codes: 1 gets one set, any other value the other.
	/// </summary>
	private GuildMemberData me;

	/// <summary>
	/// Index into myData.memberDatas of the member picked in the list. It is -1 after Init until
	/// MemberClicked sets it, and Kick and Turn read it.
	/// </summary>
	private int selectIndex;

	public void Init(GuildData data)
	{
		if (!inited)
		{
			inited = true;
			// Row indexes match memberDatas indexes because the list is built from that list in
			// the same order.
			m_MemberList.itemIntCB = MemberClicked;
			mText[0].color = ColorDefine.colorBlackText;
			mText[1].color = ColorDefine.colorBlackText;
			mText[2].color = ColorDefine.colorBlackText;
			mText[3].color = ColorDefine.colorBlackText;
			mText[4].color = ColorDefine.colorWhiteText;
			mText[5].color = ColorDefine.colorWhiteText;
			mText[6].color = ColorDefine.colorGrayText;
			mText[7].color = ColorDefine.colorWhiteText;
			mText[8].color = ColorDefine.colorWhiteText;
			mText[9].color = ColorDefine.colorWhiteText;
			mText[10].color = ColorDefine.colorWhiteText;
			mText[11].color = ColorDefine.colorGrayText;
			mText[12].color = ColorDefine.colorGrayText;
			// Each button is bound to a fixed operation number that OperaterClicked casts to
			// Panel_Guild.Operater.
			mBtn[0].onClick.AddListener(delegate
			{
				OperaterClicked(5);
			});
			mBtn[1].onClick.AddListener(delegate
			{
				OperaterClicked(6);
			});
			mBtn[2].onClick.AddListener(delegate
			{
				OperaterClicked(7);
			});
			mBtn[3].onClick.AddListener(delegate
			{
				OperaterClicked(10);
			});
			// Typing blanks the displayed notice. Ending the edit may request a notice change.
			mInput.onValueChanged.AddListener(delegate
			{
				NoticeChange();
			});
			mInput.onEndEdit.AddListener(delegate
			{
				NoticeChanged();
			});
			noticeCost = new List<PropData>();
			// Turns the event's propCost map into PropData entries holding the prop ID and the
			// required amount.
			noticeEvent = Game.Data.GetEventConfig(131);
			foreach (int key in noticeEvent.propCost.Keys)
			{
				PropData propData = new PropData();
				propData.propID = key;
				propData.propAmount = noticeEvent.propCost[key];
				noticeCost.Add(propData);
			}
		}
		m_TipOperation.gameObject.SetActive(false);
		mInput.text = "";
		player = UILogic.Instance.GetPlayer();
		myData = data;
		// Precondition: the player's ID must be among the members, or there is no entry to move.
		int myIndex = myData.memberDatas.FindIndex((GuildMemberData o) => o.ID == player.ID);
		me = myData.memberDatas[myIndex];
		// Moves the player's entry to index 0 so the player is listed first.
		myData.memberDatas.RemoveAt(myIndex);
		myData.memberDatas.Insert(0, me);
		mText[0].text = myData.guildName;
		mText[1].text = "----" + Game.Language.ConvertText("MengZhu") + "----";
		mText[2].text = myData.chairmanName;
		// The count is shown against a fixed cap of 100.
		mText[3].text = Game.Language.ConvertText("ChengYuan") + ": " + myData.memberDatas.Count + "/100";
		mText[4].text = "----" + Game.Language.ConvertText("GongGao") + "----";
		mText[5].text = myData.guildNotice;
		if (me.position == 1)
		{
			mText[6].text = Game.Language.ConvertText("JieSanLianMeng");
		}
		else
		{
			mText[6].text = Game.Language.ConvertText("TuiChuLianMeng");
		}
		mText[7].text = Game.Language.ConvertText("NiCheng");
		mText[8].text = Game.Language.ConvertText("GuanZhi");
		mText[9].text = Game.Language.ConvertText("JueWei");
		mText[10].text = Game.Language.ConvertText("ZuiHouDengLu");
		mText[11].text = Game.Language.ConvertText("ZhuanRangMengZhu");
		mText[12].text = Game.Language.ConvertText("ZhuiChuLianMeng");
		selectIndex = -1;
		List<object> list = new List<object>();
		for (int i = 0; i < myData.memberDatas.Count; i++)
		{
			// Copies the viewer's position onto every member so each list row gets it with its
			// data.
			myData.memberDatas[i].operaterPosition = me.position;
			list.Add(myData.memberDatas[i]);
		}
		m_MemberList.Init(list);
	}

	public void NoticeChanged()
	{
		// Sends operation 4 only for non-empty text that differs from the current notice. A blank
		// input leaves the notice display cleared until Close restores it.
		if (!string.IsNullOrEmpty(mInput.text) && mInput.text != myData.guildNotice)
		{
			OperaterClicked(4);
		}
	}

	public void NoticeChange()
	{
		mText[5].text = "";
	}

	/// <summary>
	/// Receives the choice from the leave popup. On Confirm, position 1 sends request 8 and any
	/// other position sends request 5.
	/// </summary>
	public void SelectionClicked(int index)
	{
		switch ((Panel_Guild.Operater)index)
		{
		case Panel_Guild.Operater.Confirm:
			if (me.position == 1)
			{
				UILogic.Instance.Request_GuildOperater(8, "", GuildOperation);
			}
			else
			{
				UILogic.Instance.Request_GuildOperater(5, "", GuildOperation);
			}
			break;
		}
	}

	public void OperaterClicked(int index)
	{
		switch ((Panel_Guild.Operater)index)
		{
		case Panel_Guild.Operater.Leave:
		{
			Controller.Instance.sound.PlayClickSound();
			// Tip 130 for members and 134 for position 1, shown in a Tip_SpeedUp on the current
			// panel.
			int tipID = 130;
			if (me.position == 1)
			{
				tipID = 134;
			}
			Tip_SpeedUp leaveTip = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_SpeedUp", 1f, Controller.Instance.ui.CurrentPanel().gameObject.transform, ResourceType.UI).GetComponent<Tip_SpeedUp>();
			leaveTip.Init(null, tipID, 0);
			leaveTip.removeCB = SelectionClicked;
			break;
		}
		case Panel_Guild.Operater.Notice:
			Debug.Log("NoticeChange: " + mInput.text);
			// When the notice costs props, each lastNumber is snapshotted and a cost popup is
			// shown. The popup calls back into OperaterClicked, so its answer lands in the cases
			// below. With no cost, operation 11 is passed straight through.
			if (noticeCost.Count > 0)
			{
				for (int i = 0; i < noticeCost.Count; i++)
				{
					noticeCost[i].lastNumber = player.PropAmount(noticeCost[i].propID);
				}
				Tip_SpeedUp noticeTip = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_SpeedUp", 1f, Controller.Instance.ui.CurrentPanel().gameObject.transform, ResourceType.UI).GetComponent<Tip_SpeedUp>();
				noticeTip.Init(noticeCost, noticeEvent.eventID, 0);
				noticeTip.removeCB = OperaterClicked;
			}
			else
			{
				OperaterClicked(11);
			}
			break;
		case Panel_Guild.Operater.Close:
			// Close first hides an open member-operation tip. Otherwise it throws away the typed
			// notice and restores the saved one.
			if (m_TipOperation.gameObject.activeSelf)
			{
				Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
				m_TipOperation.gameObject.SetActive(false);
			}
			else
			{
				mInput.text = "";
				mText[5].text = myData.guildNotice;
			}
			break;
		case Panel_Guild.Operater.Confirm:
		{
			// Checks each cost against the snapshot taken when the popup opened. The first
			// shortfall reports that prop and sends nothing.
			for (int j = 0; j < noticeCost.Count; j++)
			{
				if (noticeCost[j].lastNumber < noticeCost[j].propAmount)
				{
					BoardCast.Instance.ShortOfResource(noticeCost[j].propID);
					return;
				}
			}
			UILogic.Instance.Request_GuildNotice(4, mInput.text, GuildNotice);
			break;
		}
		case Panel_Guild.Operater.Kick:
			Controller.Instance.sound.PlayClickSound();
			// Kick and Turn both act on the member at selectIndex, sending that member's ID.
			UILogic.Instance.Request_GuildOperater(6, myData.memberDatas[selectIndex].ID, GuildOperation);
			break;
		case Panel_Guild.Operater.Turn:
			Controller.Instance.sound.PlayClickSound();
			UILogic.Instance.Request_GuildOperater(7, myData.memberDatas[selectIndex].ID, GuildOperation);
			break;
		}
	}

	public void GuildNotice(ArrayList parameters)
	{
		// parameters[0] is the GenerError. On failure nothing happens.
		GenerError generError = (GenerError)parameters[0];
		if (generError == GenerError.OK)
		{
			removeCB(3);
		}
	}

	public void GuildOperation(ArrayList parameters)
	{
		GenerError generError = (GenerError)parameters[0];
		if (generError == GenerError.OK)
		{
			// parameters[1] echoes the request code.
			switch ((int)parameters[1])
			{
			case 6:
			{
				// The kicked member is found by the returned ID, not by selectIndex. It is removed
				// from the data and from the UI list at the same index, so the two stay aligned.
				string targetID = (string)parameters[2];
				int memberIndex = myData.memberDatas.FindIndex((GuildMemberData o) => o.ID == targetID);
				if (memberIndex != -1)
				{
					myData.memberDatas.RemoveAt(memberIndex);
					m_MemberList.RemoveItem(memberIndex);
				}
				// The operation tip is hidden even when the ID is no longer present.
				m_TipOperation.gameObject.SetActive(false);
				break;
			}
			case 7:
				removeCB(3);
				break;
			case 5:
			case 8:
				removeCB(0);
				break;
			}
		}
	}

	public void MemberClicked(int index)
	{
		Debug.Log("MemberClicked: " + index);
		// An index past the member list is ignored. Otherwise it is remembered and the
		// kick/transfer tip is shown.
		if (myData.memberDatas.Count > index)
		{
			selectIndex = index;
			m_TipOperation.gameObject.SetActive(true);
		}
	}
}
