/*
 * Lists guilds the player can join, looks up a single guild by name and sends join requests. Init
 * copies the given guilds into guildDatas, or shows a message when there are none, and displays
 * them. A successful search shows only the found guild, kept in searchGuild, and clearing the
 * search text restores the full list. Clicking a row first checks the leave-penalty timer on the
 * player's event 130, then requests a join. The reply becomes a message or removeCB(3). Create is
 * handed to the owner through removeCB.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Page_GuildSearch : MonoBehaviour
{
	public CallbackWithInt removeCB;

	public Text[] mText;

	public Button[] mBtn;

	public InputField mInput;

	public Item_PropList m_GuildList;

	private bool inited;

	private List<GuildData> guildDatas;

	private GuildData searchGuild;

	private PlayerData player;

	public void Init(List<GuildData> datas)
	{
		if (!inited)
		{
			inited = true;
			mText[0].color = ColorDefine.colorGrayText;
			mText[1].color = ColorDefine.colorHuiSeText;
			mText[2].color = ColorDefine.colorWhiteText;
			// Rows report their index, which GuildClicked maps to guildDatas or to the single
			// search result.
			m_GuildList.itemIntCB = GuildClicked;
			mBtn[0].onClick.AddListener(delegate
			{
				OperaterClicked(1);
			});
			mBtn[1].onClick.AddListener(delegate
			{
				OperaterClicked(2);
			});
			// Reacts only when editing ends, not on each keystroke.
			mInput.onEndEdit.AddListener(delegate
			{
				InputChange();
			});
			guildDatas = new List<GuildData>();
		}
		player = UILogic.Instance.GetPlayer();
		searchGuild = null;
		mText[0].text = Game.Language.ConvertText("ChuangJianLianMeng");
		mText[1].text = Game.Language.ConvertText("QingShuRuLianMengMingCheng");
		guildDatas.Clear();
		// A null list shows a message and leaves the list empty.
		if (datas == null)
		{
			BoardCast.Instance.BoardMessage("MeiYouLianMengQingXianChuangJian", BoardType.Self);
		}
		else
		{
			for (int i = 0; i < datas.Count; i++)
			{
				guildDatas.Add(datas[i]);
			}
		}
		InitGuild();
	}

	public void OperaterClicked(int index)
	{
		switch ((Panel_Guild.Operater)index)
		{
		case Panel_Guild.Operater.Create:
			Controller.Instance.sound.PlayClickSound();
			// Create forwards its own operation number to the owner.
			removeCB(index);
			break;
		case Panel_Guild.Operater.Search:
			Controller.Instance.sound.PlayClickSound();
			// The guild name is read from mText[2]. An empty name shows a message and sends no
			// request.
			if (string.IsNullOrEmpty(mText[2].text))
			{
				BoardCast.Instance.BoardMessage("QingShuRuLianMengMingCheng", BoardType.Self);
			}
			else
			{
				UILogic.Instance.Request_GuildSearch(1, "", mText[2].text, GuildSearch);
			}
			break;
		}
	}

	public void InitGuild()
	{
		List<object> list = new List<object>();
		for (int i = 0; i < guildDatas.Count; i++)
		{
			list.Add(guildDatas[i]);
		}
		m_GuildList.Init(list);
	}

	public void InputChange()
	{
		// Acts only while a search result is shown. Clearing the name drops the result and
		// rebuilds the full list from guildDatas.
		if (searchGuild != null)
		{
			if (string.IsNullOrEmpty(mText[2].text))
			{
				searchGuild = null;
				InitGuild();
			}
		}
	}

	public void GuildClicked(int index)
	{
		Controller.Instance.sound.PlayClickSound();
		GameEvent gameEvent = player.gameEvents.Find((GameEvent o) => o.eventID == 130);
		// A nonzero startTicker means the penalty is running. The time left is timeCost minus the
		// seconds elapsed since startTime, so timeCost 3600 started 600 s ago leaves 3000 s. While
		// time remains, it is shown and no request is sent.
		if (gameEvent.startTicker != 0)
		{
			int timeLeft = gameEvent.timeCost - (int)(Tools.Now() - gameEvent.startTime).TotalSeconds;
			if (timeLeft > 0)
			{
				BoardCast.Instance.BoardMessage(Game.Language.StringLoadValue(Game.Language.ConvertText("TuiChuLianMengChengFaShiJian"), new List<string>
				{
					Tools.TimeFormFullTime(timeLeft)
				}), BoardType.Self);
				return;
			}
		}
		// While searchGuild is set, the list holds only that guild, so any clicked row joins it.
		UILogic.Instance.Request_GuildJoin(3, (searchGuild != null) ? searchGuild.ID : guildDatas[index].ID, GuildJoin);
	}

	public void GuildJoin(ArrayList parameters)
	{
		// OK tells the owner 3. Three known errors each show their own message, and any other code
		// is ignored.
		switch ((GenerError)parameters[0])
		{
		case GenerError.OK:
			removeCB(3);
			break;
		case GenerError.NOT_ENOUGH:
			BoardCast.Instance.BoardMessage("ChengFaShiJianWeiGuo", BoardType.Self);
			break;
		case GenerError.TooMuch:
			BoardCast.Instance.BoardMessage("LianMengChengYuanYiMan", BoardType.Self);
			break;
		case GenerError.ALREADY_EXIST:
			BoardCast.Instance.BoardMessage("YiJiaRuGongHui", BoardType.Self);
			break;
		}
	}

	public void GuildSearch(ArrayList parameters)
	{
		// Failed searches are silent.
		if ((GenerError)parameters[0] != GenerError.OK)
		{
			return;
		}
		int index = (int)parameters[1];
		GuildData guildData = (GuildData)parameters[2];
		// searchGuild is cleared first, so a miss makes row clicks index guildDatas again.
		searchGuild = null;
		if (guildData != null)
		{
			searchGuild = guildData;
			m_GuildList.Init(new List<object>
			{
				searchGuild
			});
		}
		else
		{
			BoardCast.Instance.BoardMessage("LianMengBuCunZai", BoardType.Self);
		}
	}
}
