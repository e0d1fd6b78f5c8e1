/*
 * Builds the system settings panel: it shows player info, music and sound switches and three
 * toggle sets for the one-click routine, and it saves the choices to Game.Setting. InitPanel wires
 * buttons and sub-page callbacks once, then InitSetting reloads the texts and rebuilds the toggle
 * states from the saved settings on every open. Clicks go to OperationClicked, keyed by the
 * Operater enum. The Set branch writes the toggles back to Game.Setting, sends one request per
 * chosen action, closes the panel and saves. The language sub-page reports back through
 * LanguageClicked, which switches language and refreshes this panel and Panel_Main.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Setting : Panel
{

    #region const data
    public Image m_TitleImg;
    public Button[] m_Btn;
    public Text[] m_Text;
    public Text[] m_ToggleText;
    public ToggleGroup[] m_ToggleGroups;
    public Item_Switch[] m_SwitchList;
    /// <summary>
    /// Each one-click toggle maps to the entry with the same index here, so the list order must
    /// match the child order under m_ToggleGroups[0].
    /// </summary>
    public List<UserAttribute> m_ClickEventID;
    /// <summary>
    /// Indexed in parallel with the children of m_ToggleGroups[1], as m_StrategyEventID is with
    /// m_ToggleGroups[2].
    /// </summary>
    public List<CommandType> m_PolicyEventID;
    public List<CommandType> m_StrategyEventID;
    /// <summary>
    /// Indices into m_ClickEventID, not event IDs. A saved ID missing from m_ClickEventID becomes
    /// -1 here, which matches no toggle.
    /// </summary>
    public List<int> selectClickIndexs;
    public int selectPolicyIndex;
    public int selectStrategyIndex;
    private List<Toggle> oneClickToggles;
    private List<Toggle> policyToggles;
    private List<Toggle> strategyToggles;
    public Page_Exchange m_PageExchange;
    public Page_Feedback m_PageFeedback;
    public Page_Language m_PageLanguage;

    #endregion

    /// <summary>
    /// Values 0 to 4 come from the six buttons, and 10 to 12 from buttons and sub-page close
    /// callbacks. LanguageClicked also gets LanguageType values through the same int callback, so
    /// Close (10) is the only value it treats as a close.
    /// </summary>
    private enum Operater
    {
        Quit = 0,
        Set = 1,
        CodeExchage = 2,
        FeedBack = 3,
        Language = 4,
        Close = 10,
        Confirm = 11,
        Cancel = 12,
    }

    /// <summary>
    /// The inited guard makes listener and callback wiring run once, so reopening the panel does
    /// not stack duplicate handlers. The title, InitSetting and the hiding of the exchange and
    /// feedback pages run on every call.
    /// </summary>
    public override void InitPanel()
    {
        base.InitPanel();

        if (!inited)
        {
            inited = true;
            m_PageFeedback.closeCB = new CallbackWithInt(OperationClicked);
            m_PageExchange.closeCB = new CallbackWithInt(OperationClicked);
            m_PageLanguage.closeCB = new CallbackWithInt(LanguageClicked);

            // Each switch learns its own index so SwitchClicked can tell a music click (0) from a
            // sound-effect click.
            for (int i = 0; i < m_SwitchList.Length; i++)
            {
                m_SwitchList[i].index = i;
                m_SwitchList[i].itemIntCB = new CallbackWithInt(SwitchClicked);
            }

            // Every text starts white, then fixed indices are recoloured. The indices assume the
            // prefab's text order, and m_Text needs at least 15 entries.
            for (int i = 0; i < m_Text.Length; i++)
            {
                m_Text[i].color = ColorDefine.colorWhiteText;
            }
            m_Text[0].color = ColorDefine.colorYellowText;
            m_Text[2].color = ColorDefine.colorYellowText;
            m_Text[4].color = ColorDefine.colorYellowText;
            m_Text[9].color = ColorDefine.colorYellowText;
            m_Text[10].color = ColorDefine.colorGrayText;
            m_Text[11].color = ColorDefine.colorGrayText;
            m_Text[12].color = ColorDefine.colorGrayText;
            m_Text[13].color = ColorDefine.colorGrayText;
            m_Text[14].color = ColorDefine.colorGrayText;

            //toggles
            m_ToggleGroups[0].allowSwitchOff = true;
            // Setting each toggle's group to null detaches it from the group. The one-click
            // toggles can then be on together, unlike the policy and strategy toggles, which stay
            // grouped with switch-off disabled.
            oneClickToggles = new List<Toggle>();
            for (int i = 0; i < m_ToggleGroups[0].transform.childCount; i++)
            {
                oneClickToggles.Add(m_ToggleGroups[0].transform.GetChild(i).GetComponent<Toggle>());
                oneClickToggles[i].group = null;
            }
            m_ToggleGroups[1].allowSwitchOff = false;
            policyToggles = new List<Toggle>();
            for (int i = 0; i < m_ToggleGroups[1].transform.childCount; i++)
            {
                policyToggles.Add(m_ToggleGroups[1].transform.GetChild(i).GetComponent<Toggle>());
            }
            m_ToggleGroups[2].allowSwitchOff = false;
            strategyToggles = new List<Toggle>();
            for (int i = 0; i < m_ToggleGroups[2].transform.childCount; i++)
            {
                strategyToggles.Add(m_ToggleGroups[2].transform.GetChild(i).GetComponent<Toggle>());
            }

            //btns
            this.m_Btn[0].onClick.AddListener(() => { this.OperationClicked((int)Operater.Close); });
            this.m_Btn[1].onClick.AddListener(() => { this.OperationClicked((int)Operater.Quit); });
            this.m_Btn[2].onClick.AddListener(() => { this.OperationClicked((int)Operater.Set); });
            this.m_Btn[3].onClick.AddListener(() => { this.OperationClicked((int)Operater.CodeExchage); });
            this.m_Btn[4].onClick.AddListener(() => { this.OperationClicked((int)Operater.FeedBack); });
            this.m_Btn[5].onClick.AddListener(() => { this.OperationClicked((int)Operater.Language); });

            selectClickIndexs = new List<int>();
        }

        this.m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Title_XiTongSheZhi", this.m_TitleImg);
        this.InitSetting();
        this.m_PageExchange.gameObject.SetActive(false);
        this.m_PageFeedback.gameObject.SetActive(false);
        Debug.Log(Game.Setting.account);
        Debug.Log(Game.Setting.oneClickIDs + "  " + Game.Setting.policyID + "  " + Game.Setting.armyID); 
    }

    public void LanguageChange()
    {
        this.m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Title_XiTongSheZhi", this.m_TitleImg);
        this.InitSetting();
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
    }

    public override void RemovePanel()
    {
        base.RemovePanel();
    }

    public override void HidePanel()
    {
        base.HidePanel();
    }

    public override void OnTimeUpdate(float deltaTime)
    {
    }

    /// <summary>
    /// Fills localized labels and the player's name and ID. It then rebuilds the three toggle sets
    /// from Game.Setting, so unsaved toggle changes are lost when the panel reopens or the language
    /// changes.
    /// </summary>
    public void InitSetting()
    {
        m_Text[0].text = Game.Language.ConvertText("WanJiaNiCheng");
        m_Text[1].text = player.name;
        m_Text[2].text = Game.Language.ConvertText("WanJiaID");
        m_Text[3].text = player.ID;
        m_Text[4].text = Game.Language.ConvertText("YinXiaoSheZhi");
        m_Text[5].text = Game.Language.ConvertText("YinYue");
        m_Text[7].text = Game.Language.ConvertText("YinXiao");
        m_Text[9].text = Game.Language.ConvertText("YiJianZhengWu");
        m_Text[10].text = Game.Language.ConvertText("DengChu");
        m_Text[11].text = Game.Language.ConvertText("YiJianZhengWu");
        m_Text[12].text = Game.Language.ConvertText("DuiHuanMa");
        m_Text[13].text = Game.Language.ConvertText("LianXiWoMen");
        Debug.Log("InitSetting: " + Game.Language.languageType);
        // Only the two Chinese variants set m_Text[14]; any other language leaves its previous
        // text.
        switch (Game.Language.languageType)
        {
            case LanguageType.SimplifiedChinese:
                m_Text[14].text = Game.Language.ConvertText("JianTiZhongWen");
                break;
            case LanguageType.TraditionnalChinese:
                m_Text[14].text = Game.Language.ConvertText("FanTiZhongWen");
                break;
        }
        this.m_SwitchList[0].Init(Game.Setting.BGM==1);
        this.m_SwitchList[1].Init(Game.Setting.sEffect == 1);
        m_ToggleText[0].text = Game.Language.ConvertText("ShengChanSiChou");
        m_ToggleText[1].text = Game.Language.ConvertText("ChengMenTanSuo");
        m_ToggleText[2].text = Game.Language.ConvertText("ChengMenPingKou");
        m_ToggleText[3].text = Game.Language.ConvertText("ZhongShiNongYe");
        m_ToggleText[4].text = Game.Language.ConvertText("ZhongShiWenCai");
        m_ToggleText[5].text = Game.Language.ConvertText("ZhongShiFuShui");
        m_ToggleText[6].text = Game.Language.ConvertText("ZhongShiZhaoMu");
        m_ToggleText[7].text = Game.Language.ConvertText("ZhongShiXunLian");
        m_ToggleText[8].text = Game.Language.ConvertText("ZhongShiWuLi");

        this.selectClickIndexs.Clear();
        // An empty saved string selects every one-click action. The Set branch also writes an
        // empty string when no toggle is on, so the next open shows them all selected again.
        if (string.IsNullOrEmpty(Game.Setting.oneClickIDs))
        {
            for (int i = 0; i < m_ClickEventID.Count; i++)
            {
                this.selectClickIndexs.Add(i);
            }
        }
        else
        {
            // The saved format is event IDs joined by '-', for example "5-7". Each ID is parsed
            // with int.Parse and mapped back to its index in m_ClickEventID.
            string[] IDString = Game.Setting.oneClickIDs.Split('-');
            for (int i = 0; i < IDString.Length; i++)
            {
                this.selectClickIndexs.Add(m_ClickEventID.FindIndex(o => (int)o == int.Parse(IDString[i])));
            }
        }
        for (int i = 0; i < oneClickToggles.Count; i++)
        {
            oneClickToggles[i].isOn = this.selectClickIndexs.Contains(i);
        }
        // A policyID of 0 means nothing is saved, so the first toggle is used. A saved ID not in
        // m_PolicyEventID gives -1 and turns every policy toggle off. The strategy block below
        // follows the same rule with armyID.
        this.selectPolicyIndex = 0;
        if (Game.Setting.policyID != 0)
            this.selectPolicyIndex = m_PolicyEventID.FindIndex(o => (int)o == Game.Setting.policyID);
        for (int i = 0; i < policyToggles.Count; i++)
        {
            policyToggles[i].isOn = selectPolicyIndex == i;
        }
        this.selectStrategyIndex = 0;
        if (Game.Setting.armyID != 0)
            this.selectStrategyIndex = m_StrategyEventID.FindIndex(o => (int)o == Game.Setting.armyID);
        for (int i = 0; i < strategyToggles.Count; i++)
        {
            strategyToggles[i].isOn = selectStrategyIndex == i;
        }
    }

    /// <summary>
    /// Re-reads both switches into the settings whatever the index, so both values stay in sync.
    /// Only a music click changes playback; sound effects just take the stored flag. Nothing is
    /// saved here; saving happens on Set or Close.
    /// </summary>
    public void SwitchClicked(int index)
    {
        Game.Setting.BGM = m_SwitchList[0].myData ? 1 : 0;
        Game.Setting.sEffect = m_SwitchList[1].myData ? 1 : 0;
        if (index == 0)
        {
            if (Game.Setting.BGM == 1)
            {
                Controller.Instance.sound.BGMCoutiune();
            }
            else
            {
                Controller.Instance.sound.BGMStop();
            }
        }
    }

    /// <summary>
    /// The language page is closed first. Any value other than Close is taken as a LanguageType: it
    /// is stored, applied, used to refresh this panel and Panel_Main, and then saved at once.
    /// </summary>
    public void LanguageClicked(int operater)
    {
        Debug.Log("LanguageClicked: " + operater);
        Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
        if (this.m_PageLanguage.gameObject.activeSelf)
        {
            this.m_PageLanguage.gameObject.SetActive(false);
        }
        if (operater != (int)Operater.Close)
        {
            Game.Setting.language = operater;
            Game.Language.InitLanguage((LanguageType)operater);
            LanguageChange();
            Panel_Main.Instance.LanguageChange();
            Game.Data.SaveGameSetting();
        }
    }

    /// <summary>
    /// Language, FeedBack and CodeExchage each show a sub-page and call its Init after activating
    /// it. Close hides only the first open sub-page, in the order language, feedback, exchange, and
    /// closes the panel itself only when none is open.
    /// </summary>
    public void OperationClicked(int index)
    {
        switch ((Operater)index)
        {
            case Operater.Quit:
                Controller.Instance.sound.PlayClickSound();
                Controller.Instance.ui.BackToMain();
                Main.Instance.ExitGame();
                break;
            case Operater.Language:
                Controller.Instance.sound.PlayClickSound();
                this.m_PageLanguage.gameObject.SetActive(true);
                m_PageLanguage.Init();
                break;
            case Operater.FeedBack:
                Controller.Instance.sound.PlayClickSound();
                this.m_PageFeedback.gameObject.SetActive(true);
                m_PageFeedback.Init();
                break;
            case Operater.CodeExchage:
                Controller.Instance.sound.PlayClickSound();
                this.m_PageExchange.gameObject.SetActive(true);
                m_PageExchange.Init();
                break;
            // Applies the one-click routine. It stores the selections, issues the requests, closes
            // the panel, saves the settings and shows a completion message.
            case Operater.Set:
                Controller.Instance.sound.PlayClickSound();
                List<int> oneClickIDs = new List<int>();
                for (int i = 0; i < oneClickToggles.Count; i++)
                {
                    if (oneClickToggles[i].isOn)
                    {
                        oneClickIDs.Add((int)m_ClickEventID[i]);
                    }
                }
                Game.Setting.oneClickIDs = "";
                // Joins the chosen IDs with '-' and no trailing dash. For example, IDs 5 and 7
                // give "5-7", which InitSetting splits back.
                for (int i = 0; i < oneClickIDs.Count; i++)
                {
                    Game.Setting.oneClickIDs += oneClickIDs[i];
                    if (i != (oneClickIDs.Count - 1))
                        Game.Setting.oneClickIDs += "-";
                }
                // The last toggle that is on wins. If none is on, policyID and armyID keep their
                // previous values and are still sent below.
                for (int i = 0; i < policyToggles.Count; i++)
                {
                    if (policyToggles[i].isOn)
                        Game.Setting.policyID = (int)m_PolicyEventID[i];
                }
                for (int i = 0; i < strategyToggles.Count; i++)
                {
                    if (strategyToggles[i].isOn)
                        Game.Setting.armyID = (int)m_StrategyEventID[i];
                }
                for (int i = 0; i < oneClickIDs.Count; i++)
                {
                    player.gameEvents.Find(o => (o.eventID == oneClickIDs[i]));

                    // Action ID 93 goes to Request_PropCreate with 220; every other chosen ID
                    // starts a discovery request.
                    if (oneClickIDs[i] == 93)
                    {
                        UILogic.Instance.Request_PropCreate(220, null);
                    }
                    else
                    {
                        UILogic.Instance.Request_DiscoverStart(oneClickIDs[i], null);
                    }
                }
                player.gameEvents.Find(o => (o.eventID == 91));
                // The policy and army commands are sent after the one-click requests, using the
                // values just stored.
                UILogic.Instance.Request_CommandStart(Game.Setting.policyID, null);
                player.gameEvents.Find(o => (o.eventID == 92));
                UILogic.Instance.Request_CommandStart(Game.Setting.armyID, null);

                RemovePanel();
                Game.Data.SaveGameSetting();
                BoardCast.Instance.BoardMessage("YiJianZhengWuYiWanCheng", BoardType.Self);
                break;
            case Operater.Close:
                Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
                if (this.m_PageLanguage.gameObject.activeSelf)
                {
                    this.m_PageLanguage.gameObject.SetActive(false);
                }
                else if (this.m_PageFeedback.gameObject.activeSelf)
                {
                    this.m_PageFeedback.gameObject.SetActive(false);
                }
                else if (this.m_PageExchange.gameObject.activeSelf)
                {
                    this.m_PageExchange.gameObject.SetActive(false);
                }
                else
                {
                    RemovePanel();
                    Game.Data.SaveGameSetting();
                }
                break;
        }
    }



}
