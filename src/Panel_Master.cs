/*
 * Shows the player's profile summary: name, ID, guild, two rank values with their prop names,
 * eight computed attribute lines, and four resource amounts, two of them with a per-second
 * production rate. InitPanel wires the buttons once. On every open it then refreshes the title,
 * selects the first side-list entry, hides the relocation page, fills all texts through
 * InitPlayerInfo and subscribes to player event updates, which RemovePanel unsubscribes. Side-list
 * clicks open guild or mail panels, and their removal callback can reopen another panel, reselect
 * the first entry or close this one. The sign and salary buttons send requests whose callbacks
 * show a reward tip and hide the button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Master : Panel
{
    public Image m_TitleImg;

    /// <summary>
    /// Needs at least eleven entries: 0 to 7 hold profile values and 8 to 10 hold labels that are
    /// drawn in gray.
    /// </summary>
    public Text[] m_TopText;
    public Text[] m_MidText;
    public Text[] m_BotText;
    /// <summary>
    /// Entries 0 to 3 show the icons of the four bottom resources, and entry 4 shows the camp
    /// emblem.
    /// </summary>
    public Image[] m_Img;

    /// <summary>
    /// Index 0 closes, 1 signs, 2 opens the relocation page and 3 claims the salary; 1 and 3 are
    /// hidden once their reward is taken.
    /// </summary>
    public Button[] m_Btn;

    public Item_ButtonList m_ButtonList;
    
    /// <summary>
    /// Its removeCB is routed to OperationClicked, so whatever it reports is read as an Operater
    /// value.
    /// </summary>
    public Page_Relocate m_PageRelocate;
    /// <summary>
    /// Values reach OperationClicked as plain ints, including from the relocation page's removeCB,
    /// so callers must send these numbers; Close is fixed at 10.
    /// </summary>
    enum Operater
    {
        Sign,
        Terrian,
        Reward,
        Close = 10
    }

    public override void InitPanel()
    {
        base.InitPanel();
        // Wiring runs once per instance; adding the listeners again on each open would fire
        // OperationClicked several times per click.
        if (!inited)
        {
            inited = true;

            for(int i = 0; i < m_TopText.Length; i++)
            {
                m_TopText[i].color = ColorDefine.colorBlackText;
            }
            // Labels 8 to 10 are switched to gray after the loop above has made every top text
            // black, so this order matters.
            m_TopText[8].color = ColorDefine.colorGrayText;
            m_TopText[9].color = ColorDefine.colorGrayText;
            m_TopText[10].color = ColorDefine.colorGrayText;

            for (int i = 0; i < m_MidText.Length; i++)
            {
                m_MidText[i].color = ColorDefine.colorBlackText;
            }
            for (int i = 0; i < m_BotText.Length; i++)
            {
                m_BotText[i].color = ColorDefine.colorBlackText;
            }

            // The relocation page reports back through the same handler as the panel's own
            // buttons.
            m_PageRelocate.removeCB = new CallbackWithInt(OperationClicked);

            m_ButtonList.itemIntCB = new CallbackWithInt(ButtonClicked);
            m_ButtonList.Init();
 
             m_Btn[0].onClick.AddListener(delegate ()
             {
                 OperationClicked((int)Operater.Close);
             });

             m_Btn[1].onClick.AddListener(delegate ()
             {
                 OperationClicked((int)Operater.Sign);
             });
             m_Btn[2].onClick.AddListener(delegate ()
             {
                 OperationClicked((int)Operater.Terrian);
             });
             m_Btn[3].onClick.AddListener(delegate ()
             {
                 OperationClicked((int)Operater.Reward);
             });
        }

        // Everything from here runs on each open, so the texts reflect the player's state at that
        // moment.
        m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Title_TaiShou", m_TitleImg);
        m_ButtonList.UpdateStateOn(true);

        m_PageRelocate.gameObject.SetActive(false);
        // Resets the side-list selection to its first entry on every open.
        m_ButtonList.ItemClicked(0);

        InitPlayerInfo();

        // Each InitPanel call adds a handler, so RemovePanel must run before the panel is
        // initialized again to keep a single subscription.
        if (player != null)
        {
            player.OnEventUpdate += OnEventUpdate;
        }
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
     }

    public override void RemovePanel()
    {
        m_ButtonList.UpdateStateOn(false);

        if (player != null)
        {
            player.OnEventUpdate -= OnEventUpdate;
        }

        base.RemovePanel();
    }

    public override void HidePanel()
    {
        base.HidePanel();
    }


    public override void OnTimeUpdate(float deltaTime)
    {
 
    }

    public void OnEventUpdate(int eventID)
    {
    }

    /// <summary>
    /// Maps the clicked list index to a PanelID through m_ButtonList.mData. Only guild and mail
    /// open a new panel; any other id only plays the click sound.
    /// </summary>
    public void ButtonClicked(int index)
    {
        Controller.Instance.sound.PlayClickSound();

        PanelID panelID = m_ButtonList.mData[index];
        switch (panelID)
        {
            case PanelID.Panel_Guild:
            case PanelID.Panel_Mail:
                GameObject panelObj = Controller.Instance.ui.CreatePanel(panelID);
                Panel panel = panelObj.GetComponent<Panel>();
                // The child panel reports back through RemovePanelCallback when it is removed, and
                // that callback decides what shows next.
                panel.removeCB = RemovePanelCallback;
                break;
        }
    }

    /// <summary>
    /// Expects parameters[0] to be a PanelID. Master reselects the first side entry, Guild or Mail
    /// opens that panel with the same callback so panels can chain, and Main closes this panel;
    /// other ids do nothing.
    /// </summary>
    public void RemovePanelCallback(ArrayList parameters)
    {
        PanelID panelID = (PanelID)parameters[0];
        switch (panelID)
        {
            case PanelID.Panel_Master:
                m_ButtonList.ItemClicked(0);
                break;

            case PanelID.Panel_Guild:
            case PanelID.Panel_Mail:
                GameObject panelObj = Controller.Instance.ui.CreatePanel(panelID);
                Panel panel = panelObj.GetComponent<Panel>();
                panel.removeCB = RemovePanelCallback;
                break;
            case PanelID.Panel_Main:
                RemovePanel();
                break;
        }
    }


    /// <summary>
    /// Sign, relocate and salary play the click sound, while close plays its own sound.
    /// </summary>
    public void OperationClicked(int operater)
    {
        Operater op = (Operater)operater;
        switch (op)
        {
            case Operater.Sign:
                Controller.Instance.sound.PlayClickSound();
                // Asks for the reward of the day after the last signed one, so signDays 4 requests
                // day 5. The 1 matches the type that SignReward acts on.
                UILogic.Instance.Request_SignReward(player.signDays + 1, 1, SignReward);
                break;

            case Operater.Terrian:
                Controller.Instance.sound.PlayClickSound();
                m_PageRelocate.Init();
                m_PageRelocate.gameObject.SetActive(true);
                break;

            case Operater.Reward:
                Controller.Instance.sound.PlayClickSound();
                // 107 is the same event id whose start time decides, in InitPlayerInfo, whether
                // this button is visible.
                UILogic.Instance.Request_SalaryReward(107, SalaryReward);
                break;

            case Operater.Close:
                Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
                // Close first dismisses the relocation page if it is open, so a second close is
                // needed to leave the panel.
                if (m_PageRelocate.gameObject.activeSelf)
                {
                    m_PageRelocate.gameObject.SetActive(false);
                }
                else
                {
                    RemovePanel();
                }
                break;
        }
    }


    /// <summary>
    /// Returns without a player. The attribute and production numbers are computed here rather than
    /// read directly.
    /// </summary>
    public void InitPlayerInfo()
    {
        if (player == null)
            return;

        // The emblem sprite name is built from the CampType enum name of the player's camp.
        m_Img[4].sprite = Game.Resource.LoadSprite(SpriteType.Common, "Kingdom_" + Enum.GetName(typeof(CampType), player.camp), m_Img[4]);

        m_TopText[0].text = player.name;
        m_TopText[1].text = Game.Language.ConvertText("WanJiaID") + ": " + player.ID;
        m_TopText[2].text = Game.Language.ConvertText("GuanZhi") + ": ";
        m_TopText[3].text = Game.Language.ConvertText("GongHui") + ": " + player.guildName;

        m_TopText[4].text = Game.Language.ConvertText("GongJi") + ": " + player.officePosition.propAmount;
        PropConfig config = Game.Data.GetPropConfig(player.officePosition.ID);
        // An unknown prop id leaves the value empty after the colon instead of failing.
        m_TopText[5].text = Game.Language.ConvertText("FengLu") + ": " + (config == null ? "" : Game.Language.ConvertText(config.name));

        m_TopText[6].text = Game.Language.ConvertText("WuXun") + ": " + player.personTitle.propAmount;
        config = Game.Data.GetPropConfig(player.personTitle.ID);
        m_TopText[7].text = Game.Language.ConvertText("JueWei") + ": " + (config == null ? "" : Game.Language.ConvertText(config.name));

        m_TopText[8].text = Game.Language.ConvertText("QianDao");
        m_TopText[9].text = Game.Language.ConvertText("QianCheng");
        m_TopText[10].text = Game.Language.ConvertText("FengLu");

        m_Btn[3].gameObject.SetActive(player.createTime.Date != Tools.Now().Date);

        GameEvent gameEvent = player.gameEvents.Find(o => o.eventID == 132);
        // The sign button is visible only when event 132 started before now and not on today's
        // date: a start yesterday at 20:00 shows it, a start today at 08:00 hides it.
        m_Btn[1].gameObject.SetActive(gameEvent.startTime.Date != Tools.Now().Date && gameEvent.startTime < Tools.Now());

        gameEvent = player.gameEvents.Find(o => o.eventID == 107);
        // This sets the salary button's final visibility, using event 107 with the same date rule.
        m_Btn[3].gameObject.SetActive(gameEvent.startTime.Date != Tools.Now().Date && gameEvent.startTime < Tools.Now());

        List<int> attributeIDs = new List<int>();
        Dictionary<int, string> exts = new Dictionary<int, string>();
        attributeIDs.Add(9);
        attributeIDs.Add(10);
        attributeIDs.Add(11);
        attributeIDs.Add(12);

        // The first four middle lines get a progress suffix: the current exp over the exp in the
        // config for the next level, so level 2 reads the level 3 config.
        for (int i = 0; i < attributeIDs.Count; i++)
        {
            WZXCAttribute attribute = player.wzxcAttribute.Find(o => o.propID == attributeIDs[i]);
            string extStr = " (";
            extStr += attribute.exp + "/" + Game.Data.GetWZXCAttributeConfig(attributeIDs[i], attribute.level + 1).exp;
            extStr += ")";

            exts.Add(i, extStr);
        }

        attributeIDs.Clear();
        attributeIDs.Add(2000101);
        attributeIDs.Add(2000201);
        attributeIDs.Add(2000301);
        attributeIDs.Add(2000401);
        attributeIDs.Add(2000001);
        attributeIDs.Add(2000011);
        attributeIDs.Add(2000021);
        attributeIDs.Add(2000031);

        Dictionary<int, int> attributes = new Dictionary<int, int>();
        // Each of the four base values is a base total scaled by a percentage total. Base 200 with
        // 15 gives (int)(200 * 1.15) = 230, truncated toward zero.
        int atribute = (int)(player.totalAddAttribute[2000101] 
                       * (1 + (player.totalAddAttribute[2000151] / 100f)));
        attributes.Add(0, atribute);

        atribute = (int)(player.totalAddAttribute[2000201] 
                    * (1 + (player.totalAddAttribute[2000251] / 100f)));
        attributes.Add(1, atribute);

        atribute = (int)(player.totalAddAttribute[2000301] 
                    * (1 + (player.totalAddAttribute[2000351] / 100f)));
        attributes.Add(2, atribute);

        atribute = (int)(player.totalAddAttribute[2000401] 
                    * (1 + (player.totalAddAttribute[2000451] / 100f)));
        attributes.Add(3, atribute);

        // Values 4 to 7 build on 0 to 3. Each is that result plus a total divided by 24 with
        // integer division, plus a second base scaled by its percent. With 230, 100, and 50 at
        // 10%, this is 230 + 4 + 55 = 289.
        atribute = attributes[0] + player.totalAddAttribute[2000003] / 24 
                  + (int)(player.totalAddAttribute[2000104] 
                  * (1 + (player.totalAddAttribute[2000154] / 100f)));
        attributes.Add(4, atribute);

        atribute = attributes[1] + player.totalAddAttribute[2000013] / 24 
                  + (int)(player.totalAddAttribute[2000204] 
                  * (1 + (player.totalAddAttribute[2000254] / 100f)));
        attributes.Add(5, atribute);

        atribute = attributes[2] + player.totalAddAttribute[2000023] / 24 
                  + (int)(player.totalAddAttribute[2000304] 
                  * (1 + (player.totalAddAttribute[2000354] / 100f)));
        attributes.Add(6, atribute);

        atribute = attributes[3] + player.totalAddAttribute[2000033] / 24 
                  + (int)(player.totalAddAttribute[2000404] 
                  * (1 + (player.totalAddAttribute[2000454] / 100f)));
        attributes.Add(7, atribute);

        // Eight rich-text colors, one per middle line; the second four repeat the first four.
        List<string> colorRange = new List<string>();
        colorRange.Add("#ff4038");
        colorRange.Add("#ffb856");
        colorRange.Add("#0bdef4");
        colorRange.Add("#46c500");
        colorRange.Add("#ff4038");
        colorRange.Add("#ffb856");
        colorRange.Add("#0bdef4");
        colorRange.Add("#46c500");

        // The color tag wraps only the attribute name, so the value after it keeps the white color
        // set on the line.
        for (int i = 0; i < attributeIDs.Count; i++)
        {
            m_MidText[i].color = ColorDefine.colorWhiteText;
            m_MidText[i].text = "<Color=" + colorRange[i] + ">";
            m_MidText[i].text += Game.Language.ConvertText("Attribute-" + attributeIDs[i] + "-Name");
            m_MidText[i].text += "</Color>: ";
            m_MidText[i].text += attributes[i];

            if (exts.ContainsKey(i))
            {
                m_MidText[i].text += exts[i];
            }

        }

        attributeIDs.Clear();
        // Bottom rows show props 3, 2, 4 and 1 in that order, each with its icon in m_Img at the
        // same index.
        attributeIDs.Add(3);
        attributeIDs.Add(2);
        attributeIDs.Add(4);
        attributeIDs.Add(1);
        for (int i = 0; i < attributeIDs.Count; i++)
        {
            PropConfig propConfig = Game.Data.GetPropConfig(attributeIDs[i]);
            m_BotText[i].text = Game.Language.ConvertText(propConfig.name) + ": ";
            m_Img[i].sprite = Game.Resource.LoadSprite(SpriteType.Item, propConfig.sprite, m_Img[i]);

            m_BotText[i].text += player.PropAmount(attributeIDs[i]);
            if (attributeIDs[i] == 3)
            {
                EventConfig eventConfig = Game.Data.GetEventConfig(103);
                if (eventConfig.propReward.ContainsKey(3))
                {
                    float reward = eventConfig.propReward[3];
                    // The event 103 reward is raised by attributes[7] read as a percent, then
                    // divided by 360 for a per-second figure. A reward of 3600 with attributes[7]
                    // = 50 gives 5400 / 360 = 15.000/s.
                    reward = reward * (1 + attributes[7] / 100f);
                    float prduceCount = reward / 360f;
                    m_BotText[i].text += " (" + Game.Language.ConvertText("DangQianChanLiang") + ": " + prduceCount.ToString("f3") + "/s)";
                }
            }
            else if (attributeIDs[i] == 2)
            {
                // Prop 2 follows the same rule, using event 104 and the same attributes[7] bonus.
                EventConfig eventConfig = Game.Data.GetEventConfig(104);
                if (eventConfig.propReward.ContainsKey(2))
                {
                    float reward = eventConfig.propReward[2];
                    reward = reward * (1 + attributes[7] / 100f);
                    float produceCount = reward / 360f;
                    m_BotText[i].text += " (" + Game.Language.ConvertText("DangQianChanLiang") + ": " + produceCount.ToString("f3") + "/s)";
                }
            }
        }
    }

    /// <summary>
    /// parameters[0] holds an int error code, [2] the request type and [3] whether to show a tip.
    /// On success with type 1, the button hides even when no tip is shown.
    /// </summary>
    public void SignReward(ArrayList parameters)
    {
        GenerError error = (GenerError)(int)parameters[0];

        if (error == GenerError.NONE)
        {
            int type = (int)parameters[2];
            if (type == 1)
            {
                if ((bool)parameters[3])
                {
                    Transform parentTransform = m_Btn[1].transform;
                    GameObject tipObj = Manager_Character.Instance.CreateUIItem("UI/NItem/",
                                                                                "Tip_PropReward", 1f, parentTransform, ResourceType.UI);
                    Tip_PropReward tip = tipObj.GetComponent<Tip_PropReward>();
                    // The tip is parented to the sign button and shows player.LastReward().
                    tip.Init(player.LastReward());
                }

                m_Btn[1].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Handles the salary reply the same way, with the tip flag in parameters[2]. Nothing changes
    /// on error, so the button stays clickable.
    /// </summary>
    public void SalaryReward(ArrayList parameters)
    {
        GenerError error = (GenerError)(int)parameters[0];

        if (error == GenerError.NONE)
        {
            if ((bool)parameters[2])
            {
                Transform parentTransform = m_Btn[3].transform;
                GameObject tipObj = Manager_Character.Instance.CreateUIItem("UI/NItem/",
                                                                            "Tip_PropReward", 1f, parentTransform, ResourceType.UI);
                Tip_PropReward tip = tipObj.GetComponent<Tip_PropReward>();
                tip.Init(player.LastReward());
            }

            m_Btn[3].gameObject.SetActive(false);
        }
    }
}
