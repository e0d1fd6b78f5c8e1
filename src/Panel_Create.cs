/*
 * Builds a new character from a name, one camp toggle and exactly three terrain toggles.
 * NameChange checks the name's length, then blocked characters, then asks the server. playerName
 * is set only when the Naming callback reports OK, and Enter refuses to go on while it is empty.
 * Enter sends the camp as the first checked camp index plus one and the terrains as the zero-based
 * indices of the checked terrain toggles. InitPanel builds the toggle lists and listeners once,
 * then clears the selections on every open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Create:Panel
{
	public Image m_TitleImg;
	public Text[] m_Text;
	public InputField m_Input;
	public Image[] BG;
	public Image[] m_Image;
		public Image[] m_TerrianImage;
	public Button[] m_Btn;
	public ToggleGroup m_CampToggle;
	public ToggleGroup m_TerrianToggle;
	
	public string GameToken;
	
	/// <summary>
	/// Enter refills this with the zero-based indices of the three checked terrain toggles.
	/// </summary>
	public List<int> terrians = new List<int>();
	/// <summary>
	/// CampChange uses entry i as camp i's normal sprite and entry i+3 as its selected sprite, so
	/// three camps need six entries.
	/// </summary>
	public string[] m_ImageNames;
	private List<Toggle> campToggleList;
	private List<Toggle> terrianToggleList;


	public Transform mPlayerName;
	public string playerName;
	public int camp;
	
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
				languageList = new List<string>();
		
				m_Text[0].color = ColorDefine.colorGrayText;
				m_Text[1].color = ColorDefine.colorWhiteText;
				m_Text[2].color = ColorDefine.colorWhiteText;
				m_Text[3].color = Color.white;
				
				m_Btn[0].onClick.AddListener(delegate 
				{ 
					Random();
				});
				m_Btn[1].onClick.AddListener(delegate 
				{ 
					Enter();
				});
				
				campToggleList = new List<Toggle>();
				for (int i = 0; i < m_CampToggle.transform.childCount; i++) 
				{
					campToggleList.Add(m_CampToggle.transform.GetChild(i).GetComponent<Toggle>());
				}
				terrianToggleList = new List<Toggle>();
				for (int i = 0; i < m_TerrianToggle.transform.childCount; i++) 
				{
					terrianToggleList.Add(m_TerrianToggle.transform.GetChild(i).GetComponent<Toggle>());
					// Removing the group lets several terrain toggles be on at once; TerrianChange
					// and Enter enforce the limit of three instead.
					terrianToggleList[i].group = null;
				}
				// NameChange checks m_Text[2].text, not m_Input.text.
				m_Input.onEndEdit.AddListener(delegate(string a) 
				{
					NameChange();
				});
		}
		
		// This code is outside the guard, so sprites, texts and selections are reset every time
		// the panel opens.
		for (int i = 0; i < m_TerrianImage.Length; i++) 
		{
			m_TerrianImage[i].sprite = Game.Resource.LoadSprite(SpriteType.Text,"Label_DiXing_"+i,m_TerrianImage[i]);
		}
		
		m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text,"Title_ChuangJian",m_TitleImg);
		BG[0].sprite = Game.Resource.LoadSprite(SpriteType.Texture,"BG_ZhuCheng",BG[0]);
		BG[1].sprite = Game.Resource.LoadSprite(SpriteType.Texture,"BG_ChuangJianTiao",BG[1]);
		m_Text[0].text = Game.Language.ConvertText("QueDing");
		m_Text[1].text = Game.Language.ConvertText("QingShuRuNiDeMingZi");
		m_Text[3].text = Game.Language.ConvertText("XuanZeSanZhongChengChiShuXing");
		mPlayerName.gameObject.SetActive(true);
		m_CampToggle.allowSwitchOff = false;
		m_CampToggle.SetAllTogglesOff();
		// No index equals -1, so every camp image gets its normal sprite.
		CampChange(-1);
		m_TerrianToggle.SetAllTogglesOff();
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
	//<summary>按钮触发 随机</summary>
	public void Random()
	{
		Controller.Instance.sound.PlayClickSound();
		
		m_Input.text = Game.Data.GetRandomPlayerName();
		// Copied into m_Text[2] because NameChange reads the name from there.
		m_Text[2].text = m_Input.text;
		NameChange();
	}
	
	/// <summary>
	/// 阵营切换
	/// </summary>
	/// <param name="index">Index.</param>
	public void CampChange(int index)
	{
		Controller.Instance.sound.PlayClickSound();
		for (int i = 0; i < campToggleList.Count; i++) 
		{
			if(i == index)
			{
				m_Image[i].sprite = Game.Resource.LoadSprite(SpriteType.Common,m_ImageNames[i+3],m_Image[i]);
			}
			else
			{
				m_Image[i].sprite = Game.Resource.LoadSprite(SpriteType.Common,m_ImageNames[i],m_Image[i]);
			}
		}
	}
	
	/// <summary>
	/// 地形属性选择
	/// </summary>
	/// <param name="index">Index.</param>
	public void TerrianChange(int index)
	{
		Controller.Instance.sound.PlayClickSound();
		
		// The terrain toggles left their group in InitPanel, so they are counted from their own list.
		IEnumerable<Toggle> toggles = terrianToggleList;
		int onAmount = 0;
		bool isSelf = false;
		foreach (Toggle toggle in toggles) 
		{
			if(toggle.isOn)
			{
				onAmount++;
				if(toggle == terrianToggleList[index])
				{
					isSelf = true;
				}
			}
		}
		
		// Fewer than three, or exactly three, checked is left alone. With three already checked,
		// checking a fourth gives onAmount 4 and isSelf true, so that toggle is switched off again
		// and the hint is shown.
		if(onAmount != 3)
		{
			if(onAmount > 3)
			{
				if(isSelf)
				{
					terrianToggleList[index].isOn = false;
					BoardCast.Instance.BoardMessage("XuanZeSanZhongChengChiShuXing",BoardType.Self);
				}
			}
		}
	}
	
	/// <summary>
	/// 名字改变调取
	/// </summary>
	public void NameChange()
	{
		// Cleared first, so a rejected name or a pending server check keeps Enter blocked until
		// Naming reports OK.
		playerName = "";

		// Over 12 units as measured by Tools.TextLength; the field is emptied and no server
		// request is made.
		if (Tools.TextLength(m_Text[2].text) > 12)
		{
			BoardCast.Instance.BoardMessage("MingZiTaiChang",BoardType.Self);
			m_Text[2].text = "";
			return;
		}
		// If masking changes the text, it contains blocked characters.
		if (Game.Data.GetMaskString(m_Text[2].text) != m_Text[2].text)
		{
			BoardCast.Instance.BoardMessage("YouPingBiZiFu",BoardType.Self);
			m_Text[2].text = "";
			return;
		}
		// The request is asynchronous; its result arrives in Naming.
		UILogic.Instance.Request_Naming(m_Text[2].text, new CallbackWithArray(Naming));
	}
	
	/// <summary>
	/// 起名回调
	/// </summary>
	/// <param name="parameters">Parameters.</param>
	public void Naming(ArrayList parameters)
	{
		// parameters[0] holds the result code. Results other than OK and ALREADY_EXIST leave
		// playerName empty without a message.
		GenerError result = (GenerError)parameters[0];
		switch (result) 
		{
		case GenerError.OK:
			playerName = m_Text[2].text;
			BoardCast.Instance.BoardMessage("MingZiKeYong",BoardType.Self);
			break;
		case GenerError.ALREADY_EXIST:
			
			BoardCast.Instance.BoardMessage("MingZiYiCunZai",BoardType.Self);
			break;
		}
	}
	
	/// <summary>
	/// 按钮触发 建造角色
	/// </summary>
	public void Enter()
	{
		Controller.Instance.sound.PlayClickSound();
		
		if(string.IsNullOrEmpty(playerName))
		{
			BoardCast.Instance.BoardMessage("QingShuRuNiDeMingZi",BoardType.Self);
			return;
		}
		
		// After SetAllTogglesOff no camp is active, so this fails with the hint until the player
		// picks one.
		IEnumerable<Toggle> activeToggle = m_CampToggle.ActiveToggles();
		int onAmount = 0;
		foreach (Toggle toggle in activeToggle) 
		{
			if(toggle.isOn)
			{
				onAmount++;
			}
		}
		if(onAmount != 1)
		{
			BoardCast.Instance.BoardMessage("XuanZeNiDeZhenYing",BoardType.Self);
			return;
		}
		
		for (int i = 0; i < campToggleList.Count; i++) 
		{
			if(campToggleList[i].isOn)
			{
				// Camps are sent 1-based: the first toggle gives camp 1.
				camp = i+1;
				break;
			}
		}

		// The terrain toggles have no group, so they are counted from the list itself.
		IEnumerable<Toggle> activeTerrianToggle = terrianToggleList;
		onAmount = 0;
		foreach (Toggle toggle in activeTerrianToggle) 
		{
			if(toggle.isOn)
			{
				onAmount++;
			}
		}
		
		if(onAmount != 3)
		{
			BoardCast.Instance.BoardMessage("XuanZeSanZhongChengChiShuXing",BoardType.Self);
			return;
		}
		terrians = new List<int>();
		for (int i = 0; i < terrianToggleList.Count; i++) 
		{
			if(terrianToggleList[i].isOn)
			{
				terrians.Add(i);
			}
		}
		
		// The result is handled in CreateRole; GameToken is sent exactly as it was set on the
		// panel.
		UILogic.Instance.Request_CreateRole(GameToken,playerName,camp,terrians,new CallbackWithArray(CreateRole));
	}
	
	/// <summary>
	/// 创建角色回调
	/// </summary>
	/// <param name="parameters">Parameters.</param>
	public void CreateRole(ArrayList parameters)
	{
		GenerError result = (GenerError)parameters[0];
		switch (result) 
		{
		// OK needs no action here.
		case GenerError.OK:
			break;
		case GenerError.ALREADY_EXIST:
			BoardCast.Instance.BoardMessage("MingZiYiCunZai",BoardType.Self);
			break;
		}
	}
}
