/*
 * Shows a tournament bracket for one BattleGame, one loop at a time, and opens a battle replay
 * when a match or player slot is clicked. The first Init builds a fixed map from round slot to the
 * positions fighting there, using round 2, 3 and 4 march data from Game.Data. BattleClicked then
 * uses that map to fill the slots with players and win counts for the selected loop, and works out
 * the four semifinal and two final positions. The Next button steps through loops, and Close hides
 * an open replay before it closes the page through removeCB.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Page_Round : MonoBehaviour 
{
	private enum Operater
	{
		Next = 1,
		Previous = 2,
		Close = 10,
	}
	public CallbackWithInt removeCB;
	public Image BG;
	public Text[] mText;
	public Button[] mBtn;
	public Item_HeroSelect mHero;
	public Item_Round[] m_RoundList;
	public Item_RoundPlayer[] m_PlayerList;
	public Transform winParent;
	public Transform loseParent;
	public GridLayoutGroup[] gridLayoutGroups;
	public Page_Battle m_PageBattle;

	public List<RoundData> roundDatas;
	public List<RoundData> roundPlayerDatas;
	/// <summary>
	/// playersInRound maps a round slot index to the positions in it, and roundToMarch maps the
	/// same index to its march. Both are filled once, in the first Init.
	/// </summary>
	Dictionary<int,List<int>> playersInRound;
	Dictionary<int,int> roundToMarch;
	public List<int> playerPosition = new List<int>();
	public List<int> lastFourPosition = new List<int>();


	private BattleGame myData;
	private int selectIndex;
	private bool inited;
	public string myPlayerID;

	public void Init (BattleGame battle, string playerID)
	{
		if (!inited) 
		{
			inited = true;
			GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			GetComponent<RectTransform>().sizeDelta = Vector2.zero;
			mText[0].color = ColorDefine.colorWhiteText;
			mText[1].color = ColorDefine.colorGrayText;
			m_PageBattle.removeCB = new CallbackWithInt(OperationClicked);
			BG.sprite = Game.Resource.LoadSprite(SpriteType.Texture,"BG_ZhanChang", BG);
			roundDatas = new List<RoundData>();
			roundPlayerDatas = new List<RoundData>();
			for (int i = 0; i < m_RoundList.Length; i++) 
			{
				m_RoundList[i].index = i;
				m_RoundList[i].itemIntCB = new CallbackWithInt(RoundClicked);
			}
			for (int i = 0; i < m_PlayerList.Length; i++) 
			{
				m_PlayerList[i].index = i;
				m_PlayerList[i].itemIntCB = new CallbackWithInt(RoundClicked);
			}
			mBtn [0].onClick.AddListener (() => { OperationClicked (10); });
			mBtn [1].onClick.AddListener (() => { OperationClicked (1); });
			playersInRound = new Dictionary<int, List<int>> ();
			// These temporaries last only for the first Init. marchInNRound maps each round-2
			// march to its fight order, marchBeforTargetMarch maps each round-3 march to the
			// marches before it, and marchNumberinround holds the marches before each round-4
			// march, in the same order as marchInFour.
			Dictionary<int,List<int>> marchInNRound	= new Dictionary<int, List<int>> ();
			Dictionary<int,List<int>> marchBeforTargetMarch = new Dictionary<int, List<int>>();
			List<List<int>> marchNumberinround = new List<List<int>> ();
			marchInNRound.Clear ();
			List<int> marchInTwo = Game.Data.GetMarchInRound (2);
			marchInTwo.Sort();
			for (int i = 0; i < marchInTwo.Count; i++) 
			{
				List<int> positions = Game.Data.GetFightOrder(2,marchInTwo[i]);
				marchInNRound.Add(marchInTwo[i],positions);
			}
			marchBeforTargetMarch.Clear ();
			List<int> marchInThree = Game.Data.GetMarchInRound (3);
			for (int i = 0; i < marchInThree.Count; i++) 
			{
				List<int> thre = Game.Data.MarchBeforeTargetMarch(3,marchInThree[i]);
				marchBeforTargetMarch.Add(marchInThree[i],thre);
			}

			marchNumberinround.Clear ();
			List<int> marchInFour = Game.Data.GetMarchInRound (4);
			for (int i = 0; i < marchInFour.Count; i++) 
			{
				List<int> numbers = Game.Data.MarchBeforeTargetMarch(4,marchInFour[i]);
				marchNumberinround.Add(numbers);
			}

			playersInRound = new Dictionary<int, List<int>>();
			roundToMarch = new Dictionary<int, int>();
			int round = 0;
			// Walks round 4, then round 3, then the entries looked up in marchInNRound, numbering
			// a slot for each leaf in that order. So the slot numbers follow the bracket from top
			// to bottom.
			for (int i = 0; i < marchInFour.Count; i++) 
			{
				for (int j = 0; j < marchNumberinround[i].Count; j++) 
				{
					int target4 = marchNumberinround[i][j];
					if (marchBeforTargetMarch.ContainsKey(target4))
					{
						for (int x = 0; x < marchBeforTargetMarch[target4].Count; x++) 
						{
							List<int> players = new List<int>();
							int target3 = marchBeforTargetMarch[target4][x];
							if (marchInNRound.ContainsKey(target3))
							{
								for (int f = 0; f < marchInNRound[target3].Count; f++) 
								{
									players.Add(marchInNRound[target3][f]);
								}
							}
							// A slot is numbered even when its march has no fight order, and then
							// its player list is empty.
							playersInRound.Add(round,players);
							roundToMarch.Add(round,target3);
							round++;
						}
					}
				}
			}
		}

		myData = battle;
		myPlayerID = playerID;
		mText [0].text = Game.Language.ConvertText ("ZhaoBaoTips");
		mText [1].text = Game.Language.ConvertText ("XiaYiLun");
		selectIndex = 0;
		BattleClicked ();
		m_PageBattle.gameObject.SetActive(false);
	}

	public void BattleClicked ()
	{
		
		// The hero shown is the winner of the selected loop.
		HeroInfo heroInfo = Game.Data.GetHeroConfig (myData.loops [selectIndex].winHeroID).ConfigToInfo(0);
		heroInfo.own = true;
		heroInfo.state = 0;
		mHero.Init (heroInfo);
		roundDatas.Clear ();
		for (int i = 0; i < m_RoundList.Length; i++) 
		{
			RoundData roundData = new RoundData ();
			roundData.players = new List<RoomPlayer> ();
			roundData.winAmount = new Dictionary<int, int>();
			roundData.myPlayerID = myPlayerID;
			int amount = 0;
			// For each slot, amount ends as the highest win count among its players. A count of 3
			// or more moves the slot under winParent.
			if (playersInRound.ContainsKey(i)) 
			{
				for (int j = 0; j < playersInRound[i].Count; j++) 
				{
					int position = playersInRound[i] [j];
					roundData.players.Add(myData.players.Find(o=>o.position == position));
					if (myData.loops[selectIndex].winAmount.ContainsKey(position)) 
					{
						roundData.winAmount.Add(position, myData.loops [selectIndex].winAmount [position]);
						if (roundData.winAmount[position] > amount) 
						{
							amount = roundData.winAmount[position];
						}
					}
				}
			}
			m_RoundList[i].transform.SetParent((amount>=3)?winParent:loseParent);
			roundDatas.Add (roundData);
			m_RoundList [i].Init (roundData);
		}

		roundPlayerDatas.Clear ();
		playerPosition.Clear();
		lastFourPosition.Clear ();
		// Six slots are used: 0 to 3 hold the semifinal positions, and 4 and 5 hold the two pair
		// winners.
		playerPosition.Add (0);
		playerPosition.Add (0);
		playerPosition.Add (0);
		playerPosition.Add (0);
		playerPosition.Add (0);
		playerPosition.Add (0);
		// Positions with at least 3 wins are the candidates for the semifinal slots.
		foreach (var item in myData.loops[selectIndex].winAmount.Keys) 
		{
			if (myData.loops[selectIndex].winAmount[item] >= 3)
			{
				lastFourPosition.Add(item);
			}
		}

		// Semifinal slot i covers the two round slots 2i and 2i+1, so slot 1 draws from round
		// slots 2 and 3. It takes the first candidate found in either march's round-2 positions.
		// List<int>.Find returns 0 when nothing matches.
		for (int i = 0; i < 4; i++) 
		{
			int round = i * 2;
			if (roundToMarch.ContainsKey(round) && roundToMarch.ContainsKey(round+1)) 
			{
				List<int> positionLeft = Game.Data.PositionWithTargetRoundAndMarch(2,roundToMarch[round]);
				List<int> positionRight = Game.Data.PositionWithTargetRoundAndMarch(2,roundToMarch[round+1]);
				playerPosition[i] = lastFourPosition.Find(o=> positionLeft.Contains(o)||positionRight.Contains(o));
			}
		}
		// The higher win count takes the final slot, and a tie goes to the second of the pair.
		// With counts 4 and 4, slot 4 gets playerPosition[1].
		playerPosition [4] = (WinAmountOf (playerPosition [0]) > WinAmountOf (playerPosition [1])) ? playerPosition [0] : playerPosition [1];
		playerPosition [5] = (WinAmountOf (playerPosition [2]) > WinAmountOf (playerPosition [3])) ? playerPosition [2] : playerPosition [3];

		for (int i = 0; i < m_PlayerList.Length; i++) 
		{
			if (playerPosition.Count > i) 
			{
				RoundData roundData = new RoundData ();
				roundData.players = new List<RoomPlayer> ();
				roundData.winAmount = new Dictionary<int, int> ();
				int amount = 0;
				int position = playerPosition [i];
				roundData.players.Add (myData.players.Find (o => o.position == position));
				if (myData.loops [selectIndex].winAmount.ContainsKey (position)) 
				{
					roundData.winAmount.Add (position, myData.loops [selectIndex].winAmount [position]);
					if (roundData.winAmount [position] > amount) 
					{
						amount = roundData.winAmount [position];
					}
				}
				roundPlayerDatas.Add (roundData);
				// A semifinal player sits under winParent only with 4 or more wins. Both final
				// slots always go there.
				if (i < 4) 
				{
					m_PlayerList [i].transform.SetParent ((amount >= 4) ? winParent : loseParent);
				}
				else 
				{
					m_PlayerList [i].transform.SetParent(winParent);
				}
				m_PlayerList [i].Init (roundData);
			}
		}
		// Next is hidden on the last loop, matching the bound checked in OperationClicked.
		mBtn[1].gameObject.SetActive(selectIndex != (myData.loops.Count-1));
	}

	/// <summary>
	/// A position with no entry for the selected loop counts as 0 wins.
	/// </summary>
	private int WinAmountOf (int position)
	{
		return myData.loops [selectIndex].winAmount.ContainsKey (position) ? myData.loops [selectIndex].winAmount [position] : 0;
	}

	public void OperationClicked (int index)
	{
		Operater operater = (Operater)index;
		switch (operater) 
		{
		case Operater.Next:
			Controller.Instance.sound.PlayClickSound();
			if (selectIndex < myData.loops.Count-1) 
			{
				selectIndex ++;
				BattleClicked();
			}
			break;
		case Operater.Previous:
			Controller.Instance.sound.PlayClickSound();
			if (selectIndex > 0) 
			{
				selectIndex --;
				BattleClicked();
			}
			break;
		case Operater.Close:
			// Close first dismisses an open replay, and only a second Close removes the page.
			if (m_PageBattle.gameObject.activeSelf) 
			{
				m_PageBattle.gameObject.SetActive(false);
				Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
			}
			else
				removeCB(index);
			break;
		}
	}

	public void RoundClicked (int roundID)
	{
		Controller.Instance.sound.PlayClickSound();
		Debug.Log ("房间ID: "+myData.battleID+",轮: "+(selectIndex+1)+",场: "+roundID);
		// The round is sent 1-based as selectIndex + 1. The match is the clicked item's index, for
		// both round items and player items.
		UILogic.Instance.Request_BattleVideo (myData.battleID, selectIndex + 1, roundID, new CallbackWithArray (BattleVideo));
	}

	public void BattleVideo (System.Collections.ArrayList parameters)
	{
		if ((GenerError)parameters [0] == 0) 
		{
			VideoData video = (VideoData)parameters [1];
			// The replay only carries positions, so each side's player is looked up by position in
			// the current battle before the replay page opens.
			video.player1.player = myData.players.Find(o=>o.position == video.player1.position);
			video.player2.player = myData.players.Find(o=>o.position == video.player2.position);
			m_PageBattle.Init (video);
			m_PageBattle.gameObject.SetActive (true);
		}
	}
}
