/*
 * Runs a login or register form chosen by the operater passed to Init, with an optional dropdown
 * of saved accounts. Request_Login checks the entered name and password, then sends them through
 * UILogic with Login or Register as the reply handler, depending on the mode. Each outcome reaches
 * the owner through closeCB as an ArrayList whose first element is a code: 0 cancel, 1 logged in,
 * 2 new account with its name and password, 3 the register-mode second button. Init can run again
 * to switch modes, because it clears the mode-specific listeners and the account data each time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Page_Login : MonoBehaviour 
{
	public CallbackWithArray closeCB;
	public Text[] mText;
	public InputField[] mInput;
	public Image[] mImage;
	public Button[] mBtn;
	public Dropdown mDropDown;

	public List<string> accountList;
	public Dictionary<string, string> accountDict;
	private bool inited;

	private Panel_Login.Operater operater;
	public void Init (int operater)
	{
		if (!inited) 
		{
			inited = true;
			mText [0].color = ColorDefine.colorBlackText;
			mText [1].color = ColorDefine.colorBlackText;
			mText [2].color = ColorDefine.colorBlackText;
			mText [7].color = ColorDefine.colorBlackText;
			mText [3].color = ColorDefine.colorWhiteText;
			mText [4].color = ColorDefine.colorWhiteText;
			mText [5].color = ColorDefine.colorWhiteText;
			mText [6].color = ColorDefine.colorWhiteText;
			mText [8].color = ColorDefine.colorGrayText;
			mText [9].color = ColorDefine.colorGrayText;

			// mBtn[2] and the dropdown keep the same handler in every mode, so they are wired
			// once, unlike mBtn[0] and mBtn[1] below.
			mBtn[2].onClick.AddListener(()=>{closeCB(new ArrayList(){0});});
			mDropDown.onValueChanged.AddListener ((int a) => {AccountClicked ();});
			accountList = new List<string> ();
			accountDict = new Dictionary<string, string> ();
		}
		mText [0].text = Game.Language.ConvertText ("ZhangHaoDengLu");
		mText [1].text = Game.Language.ConvertText ("ZhangHuMingCheng");
		mText [2].text = Game.Language.ConvertText ("ZhangHuMiMa");
		mText [3].text = Game.Language.ConvertText ("QingShuRuZhangHu");
		mText [4].text = Game.Language.ConvertText ("QingShuRuMiMa");
		this.operater = (Panel_Login.Operater)operater;
		// Clearing these first keeps handlers from stacking when Init runs again in another mode.
		mBtn[0].onClick.RemoveAllListeners();
		mBtn[1].onClick.RemoveAllListeners();
		accountList.Clear ();
		accountDict.Clear ();
		mDropDown.options.Clear ();

		switch (this.operater) 
		{
		case Panel_Login.Operater.AccountLogin:
			if (!string.IsNullOrEmpty(Game.Setting.accountList)) 
			{
				// The saved string holds entries split by '-', each entry a name and password
				// split by '|'. For example "abc123|pw1234-xyz789|qwerty" gives two accounts. Each
				// entry needs a '|' so account[1] exists, and each name must be unique, because
				// Dictionary.Add throws on a repeated key.
				string[] accounts = Game.Setting.accountList.Split(new char[]{'-'});
				foreach (string item in accounts) 
				{
					string[] account = item.Split(new char[]{'|'});
					Dropdown.OptionData pro = new Dropdown.OptionData();
					pro.text = "<Color=#fbe8bf>"+account[0]+"</Color>";
					accountList.Add(account[0]);
					mDropDown.options.Add(pro);
					accountDict.Add(account[0],account[1]);
				}
			}
			mText[8].text = Game.Language.ConvertText("QuXiao");
			mText [9].text = Game.Language.ConvertText ("QueDing");
			mBtn[0].onClick.AddListener(()=>{closeCB(new ArrayList(){0});});
			mBtn[1].onClick.AddListener(()=>{Request_Login();});
			break;
		case Panel_Login.Operater.Register:
			mText[8].text = Game.Language.ConvertText("ZhuCe");
			mText [9].text = Game.Language.ConvertText ("YouKeDengLu");
			mBtn[0].onClick.AddListener(()=>{Request_Login();});
			mBtn[1].onClick.AddListener(()=>{closeCB(new ArrayList(){3});});
			break;
		}
		mDropDown.gameObject.SetActive(false);
		if (accountDict.Count > 0) 
		{
			// A placeholder option goes in at index 0, which moves every saved account one place
			// down in the dropdown. AccountClicked relies on this offset.
			mDropDown.options.Insert(0,new Dropdown.OptionData(){text = "<Color=#fbe8bf>"+Game.Language.ConvertText("QingShuRuZhangHu")+"</Color>"});
			mDropDown.gameObject.SetActive(true);
			mDropDown.value = 0;
		}
		mText [3].enabled = true;
		mText [5].text = "";
		mText [6].text = "";
		mText [7].text = "";
		mInput [0].text = "";
		mInput [1].text = "";
	}

	public void Request_Login ()
	{
		// Checks run in order and stop at the first failure, writing its message to mText[7]: both
		// fields filled, then a name of at least 6 characters, then a password of at least 6.
		if (string.IsNullOrEmpty(mText[5].text) || string.IsNullOrEmpty(mText[6].text))
		{
			mText[7].text = Game.Language.ConvertText("ZhangHaoHuoMiMaWeiKong");
			return;
		}
		if (mText [5].text.Length < 6) 
		{
			mText [7].text = Game.Language.ConvertText ("ZhangHaoChangduXianZhi");
			return;
		}
		if (mText [6].text.Length < 6) 
		{
			mText [7].text = Game.Language.ConvertText ("MiMaChangDuXianZhi");
			return;
		}
		Controller.Instance.sound.PlayClickSound();

		// The same UILogic request serves both modes. Only the handler differs, so the mode
		// decides how the reply is read.
		if (operater == Panel_Login.Operater.AccountLogin) 
		{
			UILogic.Instance.Request_Login (mText[5].text, mText[6].text, new CallbackWithArray (Login));
		}
		else if (operater == Panel_Login.Operater.Register) 
		{
			UILogic.Instance.Request_Login (mText[5].text, mText[6].text, new CallbackWithArray (Register));
		}
	}

	public void Register (ArrayList parameters)
	{
		Debug.Log("Page_Login Register");
		// In register mode, OK and NOT_CORRENT both mean the name is taken. Only NOT_EXIST counts
		// as free and passes the credentials on with code 2.
		switch ((GenerError)(int)parameters [0]) 
		{
		case GenerError.OK:
		case GenerError.NOT_CORRENT:
			mText [7].text = mText [5].text + " " + Game.Language.ConvertText ("ZhangHaoYiCunZai");
			mInput[0].text = "";
			mInput[1].text = "";
			break;
		case GenerError.NOT_EXIST:
			closeCB(new ArrayList(){2, mText[5].text, mText[6].text});
			break;
		}
	}

	public void Login (ArrayList parameters)
	{
		switch ((GenerError)(int)parameters [0]) 
		{
		case GenerError.OK:
			// On success the owner gets code 1 plus the second and third reply values, unchanged.
			closeCB(new ArrayList(){1, parameters[1], parameters[2]});
			break;
		case GenerError.NOT_CORRENT:
			mText [7].text = Game.Language.ConvertText ("MiMaCuoWu");
			mInput[0].text = "";
			mInput[1].text = "";
			break;
		case GenerError.NOT_EXIST:
			mText [7].text = Game.Language.ConvertText ("ZhangHaoBuCunZai");
			mInput[0].text = "";
			mInput[1].text = "";
			break;
		}
	}

	public void AccountClicked ()
	{
		Debug.Log("AccountClicked: "+mDropDown.value);
		// Dropdown value v maps to accountList[v-1] because of the placeholder. With 2 saved
		// accounts the values run 0..2, and all of them pass this check.
		if (accountList.Count >= mDropDown.value) 
		{
			if (mDropDown.value == 0) 
			{
				mInput [0].text = "";
				mInput [1].text = "";
			}
			else
			{
				mInput [0].text = accountList [mDropDown.value-1];
				mInput [1].text = accountDict [mInput [0].text];
			}
		}
	}
}
