/*
 * Lets the player pick exactly three terrain toggles and submit them as a terrain change, paid for
 * with the prop cost of event config 122. OperaterClicked checks the count and the player's stock
 * before sending the request. The reply handler refreshes the main panel and closes the page
 * through removeCB. Setup and the cost lookup run once, and each Init refreshes labels, the owned
 * amount and the toggle states.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Page_Relocate : MonoBehaviour 
{
	private enum Operater
	{
		Confirm,
		Close = 10
	}
	public CallbackWithInt removeCB;
	public Text[] mText;
	public Image[] m_TerrianImage;
	public Button[] mBtn;
	public Item_Cost mCost;
	public ToggleGroup m_TerrianToggle;
	List<Toggle> terrianToggleList;
	public List<int> terrians = new List<int>();

	public EventConfig myData;
	private PlayerData player;
	public PropData cost;
	private bool inited;
	public void Init ()
	{
		player = UILogic.Instance.GetPlayer ();
		if (!inited) 
		{
			inited = true;
			terrianToggleList = new List<Toggle>();
			for (int i = 0; i < m_TerrianToggle.transform.childCount; i++) 
			{
				terrianToggleList.Add(m_TerrianToggle.transform.GetChild(i).GetComponent<Toggle>());
				// Detaching each toggle from the group lets several stay on at once, so the
				// three-choice rule has to be enforced in code.
				terrianToggleList[i].group = null;
			}
			mText[0].color = Color.white;
			mText[1].color = ColorDefine.colorGrayText;
			mBtn[0].onClick.AddListener(()=>{OperaterClicked(10);});
			mBtn[1].onClick.AddListener(()=>{OperaterClicked(0);});
			myData = Game.Data.GetEventConfig(122);
			cost = new PropData();
			// Each key overwrites the earlier one, so cost holds the last ID and amount pair the
			// loop reaches.
			foreach (var item in myData.propCost.Keys) 
			{
				cost.propID = item;
				cost.propAmount = myData.propCost[item];
			}
		}
		mText[0].text = Game.Language.ConvertText("XuanZeSanZhongChengChiShuXing");
		mText[1].text = Game.Language.ConvertText("QianCheng");
		for (int i = 0; i < m_TerrianImage.Length; i++) 
		{
			m_TerrianImage[i].sprite = Game.Resource.LoadSprite(SpriteType.Text, "Label_DiXing_"+i,m_TerrianImage[i]);
		}
		// The owned amount is read again on every Init, so the affordability check sees the
		// current stock.
		cost.lastNumber = player.PropAmount (cost.propID);
		mCost.Init (cost);
		for (int i = 0; i < terrianToggleList.Count; i++) 
		{
			terrianToggleList[i].isOn = false;
		}
	}

	/// <summary>
	/// Counts the toggles that are on, and whether the one at index is among them, to keep the
	/// selection within three.
	/// </summary>
	public void TerrianChange (int index)
	{
		int count = 0;
		bool currentIsOn = false;
		for (int i = 0; i < terrianToggleList.Count; i++) 
		{
			if (terrianToggleList[i].isOn) 
			{
				count ++;
				if (i == index) 
				{
					currentIsOn = true;
				}
			}
		}
		// Only a fourth selection is undone. With four on, including the toggle at index, that
		// toggle is turned off and the player is told to pick three. Counts below three are left
		// alone.
		if (count != 3)
		{
			if (count > 3)
			{
				if (currentIsOn) 
				{
					terrianToggleList[index].isOn = false;
					BoardCast.Instance.BoardMessage ("XuanZeSanZhongChengChiShuXing", BoardType.Self);
				}
			}
		}
	}

	public void OperaterClicked (int index)
	{
		Operater operater = (Operater)index;
		switch (operater) 
		{
		case Operater.Confirm:
			Controller.Instance.sound.PlayClickSound();
			int targetNumber = 0;
			for (int i = 0; i < terrianToggleList.Count; i++) 
			{
				if (terrianToggleList[i].isOn) 
				{
					targetNumber ++;
				}
			}
			// Confirm needs exactly three toggles on. The indices collected below are the toggle
			// positions in ascending order.
			if (targetNumber != 3)
			{
				BoardCast.Instance.BoardMessage("XuanZeSanZhongChengChiShuXing",BoardType.Self);
				return;
			}
			terrians.Clear();
			for (int i = 0; i < terrianToggleList.Count; i++) 
			{
				if (terrianToggleList[i].isOn)
				{
					terrians.Add(i);
				}
			}
			// Too few props shows a shortage message instead of sending the request.
			if (cost.lastNumber < cost.propAmount) 
			{
				BoardCast.Instance.ShortOfResource(cost.propID);
			}
			else
				UILogic.Instance.Request_TerrianChange(terrians, new CallbackWithArray(TerrianChange));
			break;
		case Operater.Close:
			if (removeCB != null) 
			{
				removeCB(index);
			}
			break;
		}
	}

	public void TerrianChange (ArrayList parameters)
	{
		// A first value of 0 counts as success. Anything else leaves the page open.
		if ((int)parameters [0] == 0) 
		{
			if (Panel_Main.Instance != null) 
			{
				Panel_Main.Instance.PlayerInformation();
			}
			OperaterClicked((int)Operater.Close);
		}
	}
}
