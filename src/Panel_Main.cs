/*
 * Runs the main city screen: a top bar of player info and resources, menu and chat drawers that
 * slide out, a row of timed collection and production events, and a strip showing the three latest
 * chat messages. InitPanel wires item callbacks and button listeners once, then refreshes all
 * state every time it runs. Collection data lives in eventDatas, which is index-aligned with
 * m_EventID and m_ProductList. Clicking a product slot requests its reward, and PropReward
 * refreshes that slot. m_Cover blocks this screen while a sub-panel or tip is open; ShowPanel and
 * PhysicalBuyEnd hide it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Main : Panel
{
    /// <summary>
    /// Reassigned on every InitPanel, so it always points at the most recently initialized main
    /// panel.
    /// </summary>
    public static Panel_Main Instance;

    public Item_ResourceList m_ResourceList; // 顶部资源按钮
    public Item_BuildingList m_BuildingList; // 领地（左边4个建筑）
    public Item_SystemList m_SystemList; // 系统（右边4个按钮）

    public Image BG;

    public Text[] m_TopText; // 顶部文本（玩家姓名、权势等）
    public Image[] m_TopImg;

    public Text[] m_BotText; // 底下文本（最新消息）
    public Image[] m_BotImg; // 0-前方底图

    public Button[] extendBtn;
    public Image[] extendImg;

    public Tween_Height[] m_TweenH;
    public Image m_Cover; // 主界面屏蔽底图，当打开面板时，激活该屏蔽底图，返回时，取消该屏蔽底图

    public bool m_BMeun; // 左侧伸缩按钮
    public bool m_BChat; // 右侧伸缩按钮
    public List<UserAttribute> m_EventID; // 采集、生产类 事件ID
    public List<Item_Product> m_ProductList; // 采集、生产类窗口：4个采集+1个赶奔

    private List<GameEvent> eventDatas;
    private int lastMinute;
    private int messageIndex = 0;
    private bool canSend = true;

    private List<MessageData> messageDatas = new List<MessageData>(); // 系统消息
    private Tip_PhysicalBuy csBuyTip;
    public override void InitPanel()
    {
        Instance = this;
        base.InitPanel();
        // Replaced on every init, so a disconnect always reports through BoardCast whatever panel
        // set it before.
        Main.Instance.network.connectCB = new CallbackWithInt(BoardCast.Instance.Disconnect);
        // Everything in this block runs only once per instance, because AddListener and the
        // callback assignments would otherwise stack duplicate handlers on each re-init.
        if (!inited)
        {
            inited = true;
            m_TweenH[0].completeCB = MenuTweenCompleted;
            m_TweenH[1].completeCB = ChatTweenCompleted;
            Controller.Instance.ui.panelCB = CurrentPanelChanged;

            // Each product item is given its slot position, so EventClicked receives an index that
            // addresses the same slot in eventDatas.
            for (int i = 0; i < m_ProductList.Count; i++)
            {
                m_ProductList[i].index = i;
                m_ProductList[i].itemIntCB = EventClicked;
            }
            m_ResourceList.itemIntCB = ResourceClicked;
            m_ResourceList.Init();
            m_SystemList.itemIntCB = ButtonClicked;
            m_SystemList.Init();
            m_BuildingList.itemIntCB = ButtonClicked;
            m_BuildingList.Init();

            extendBtn[0].onClick.AddListener(delegate ()
            {
                MenuOperation();
            });
            extendBtn[1].onClick.AddListener(delegate ()
            {
                ChatOperation();
            });
            // These two buttons open fixed panels by passing panel IDs straight to ButtonClicked,
            // so they follow the same close-or-open rules as the list buttons.
            extendBtn[2].onClick.AddListener(delegate ()
            {
                ButtonClicked(31);
            });
            extendBtn[3].onClick.AddListener(delegate ()
            {
                ButtonClicked(19);
            });

            // Created only once; InitEvent(-1) below empties and rebuilds it on later inits.
            eventDatas = new List<GameEvent>();
        }
        Controller.Instance.sound.BGMCoutiune();
        BG.sprite = Game.Resource.LoadSprite(SpriteType.Texture, "BG_ZhuCheng", BG);
        // These subscriptions sit outside the once-only block; each is removed before it is added
        // again. RemovePanel unsubscribes both OnPropUpdate and ResourceUpdate.
        player.OnPropUpdate -= ResourceUpdate;
        player.OnPropUpdate += ResourceUpdate;
        Request_LeftAmount();
        // Both flags are reset to false and then toggled without a click sound, so each ends true,
        // its tween plays in reverse and its arrow is set to match.
        m_BMeun = false;
        m_BChat = false;
        MenuOperation(true);
        ChatOperation(true);
        InitEvent(-1);
        PlayerInformation();
        lastMinute = Tools.Now().Minute;
        // Hides the unread-message marker; MessageNew shows it again for non-system messages.
        m_BotImg[0].gameObject.SetActive(false);
        MessageDisplay();
        // Refreshes the header when the head property changes; RemovePanel removes this handler.
        player.OnPropUpdate -= OnPropUpdate;
        player.OnPropUpdate += OnPropUpdate;
        m_SystemList.UpdateStateOn(true);
    }
    public void LanguageChange()
    {
        m_SystemList.Init();
        m_BuildingList.Init();
    }
    public override void ShowPanel()
    {
        base.ShowPanel();
        // Coming back to the main screen lifts the input blocker raised when a sub-panel was
        // opened.
        m_Cover.gameObject.SetActive(false);
    }
    public override void RemovePanel()
    {
        player.OnPropUpdate -= OnPropUpdate;
        player.OnPropUpdate -= ResourceUpdate;
        m_SystemList.UpdateStateOn(false);
        RemoveCallback();
        base.RemovePanel();
    }
    public void RemoveCallback()
    {
    }
    public override void HidePanel()
    {
        base.HidePanel();
    }
    public override void OnTimeUpdate(float deltaTime)
    {
        // Tweens and product timers have no update loop of their own and advance only through this
        // per-frame call.
        for (int i = 0; i < m_TweenH.Length; i++)
        {
            m_TweenH[i].OnTimeUpdate(deltaTime);
        }

        for (int i = 0; i < m_ProductList.Count; i++)
        {
            m_ProductList[i].OnTimeUpdate(deltaTime);
        }
    }
    public void CanSend()
    {
        canSend = true;
    }
    // 按钮操作
    public void MenuOperation(bool first = false)
    {
        if (!first)
        {
            Controller.Instance.sound.PlayClickSound();
        }
        // false plays the tween forward and leaves the arrow at 0°; true plays it in reverse and
        // turns the arrow 180°.
        m_BMeun = !m_BMeun;
        if (!m_BMeun) { m_TweenH[0].PlayForward(); }
        else { m_TweenH[0].PlayReverse(); }
        extendImg[0].transform.rotation = Quaternion.Euler(0, m_BMeun ? 180 : 0, 0);
    }
    /// <summary>
    /// Runs after every menu tween finishes. A player with no heroes sees the guide tip at step 1,
    /// unless the game runs on the local server.
    /// </summary>
    public void MenuTweenCompleted()
    {
        if (player.heros.Count == 0 && !Main.Instance.localServer)
        {
            Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_Guide", 1f, transform, ResourceType.UI).GetComponent<Tip_Guide>().Init(1);
        }
    }
    public void ChatOperation(bool first = false)
    {
        if (!first)
        {
            Controller.Instance.sound.PlayClickSound();
        }
        m_BChat = !m_BChat;
        if (!m_BChat) { m_TweenH[1].PlayForward(); }
        else { m_TweenH[1].PlayReverse(); }
        // The chat arrow uses the opposite mapping to the menu arrow: true gives 0°, false gives
        // 180°.
        extendImg[1].transform.rotation = Quaternion.Euler(0, m_BChat ? 0 : 180, 0);
    }
    public void ChatTweenCompleted()
    {
    }
    public void ButtonClicked(int panelID)
    {
        Controller.Instance.sound.PlayClickSound();
        // The current panel is read before BackToMain, so the comparison below uses the panel that
        // was open. Clicking the button of that panel just closes it. For example, with panel 12
        // open, clicking 12 returns to main and does not reopen it. Panel ID 5 also only returns
        // to main.
        PanelID currentPanelID = Controller.Instance.ui.currentPanelID;
        if (currentPanelID != PanelID.Panel_Main)
        { // 1先回主界面，并关闭当前界面
            Controller.Instance.ui.BackToMain();
        }
        if ((int)(currentPanelID) != panelID && panelID != 5)
        { // 2再创建新的界面
            m_Cover.gameObject.SetActive(true); // 正在打开界面时激活屏蔽底图
            GameObject go = Controller.Instance.ui.CreatePanel((PanelID)panelID);
            // Opening messages slides the chat drawer. The removeCB makes closing that panel slide
            // it back and clear the unread marker.
            if (panelID == (int)PanelID.Panel_Message)
            {
                ChatOperation(false);
                go.GetComponent<Panel>().removeCB = MessageClose;
            }
        }
    }
    public void RemoveCurrentPanel()
    {
        Controller.Instance.ui.CurrentPanel().RemovePanel();
    }
    public void MessageClose(ArrayList parameters)
    {
        ChatOperation(false);
        m_BotImg[0].gameObject.SetActive(false);
    }
    public void CurrentPanelChanged()
    {

    }
    public void OnPropUpdate(int propID)
    {
        if (propID == (int)UserAttribute.HeadID) { PlayerInformation(); }
    }
    // 更新玩家信息
    public void PlayerInformation()
    {
        // The camp icon goes in m_TopImg[0], loaded by the enum name of player.camp.
        m_TopImg[0].sprite = Game.Resource.LoadSprite(SpriteType.Common, "Kingdom_" + System.Enum.GetName(typeof(CampType), player.camp), m_TopImg[0]);

        // Terrain icons fill m_TopImg from index 1 onward, so m_TopImg needs one more slot than
        // the terrain count.
        for (int i = 0; i < player.terrians.Count; i++)
        {
            PropConfig propConfig = Game.Data.GetPropConfig(player.terrians[i]);
            m_TopImg[i + 1].sprite = Game.Resource.LoadSprite(SpriteType.Item, propConfig.sprite, m_TopImg[i + 1]);
        }

        m_TopText[0].color = Color.white;
        // The text is cleared first, and the localized title is prepended only when title is
        // nonzero. The player name is then appended in a colour tag.
        m_TopText[0].text = "";
        if (player.title != 0)
        {
            PropConfig titleConfig = Game.Data.GetPropConfig(player.title);
            m_TopText[0].text = Game.Language.ConvertText(titleConfig.name);
        }
        m_TopText[0].text += "<Color=#fbe8bf>";
        m_TopText[0].text += player.name;
        m_TopText[0].text += "</Color>";
    }
    public void ResourceUpdate(int propID)
    {
        m_ResourceList.ResourceUpdate(propID);
        // If the stamina purchase tip is open, it is re-initialized so it shows the new amounts.
        if (csBuyTip != null)
        {
            csBuyTip.Init();
        }
    }
    public void ResourceClicked(int index)
    {
        // Resource clicks are ignored while any other panel is open.
        if (Controller.Instance.ui.currentPanelID != PanelID.Panel_Main) { return; }
        PropType type = m_ResourceList.mData[index];
        switch (type)
        {
            case PropType.Physical:
                Controller.Instance.sound.PlayClickSound();
                // The cover stays on while the purchase tip is shown. PhysicalBuyEnd, the tip's
                // removeCB, lowers it and drops the cached reference.
                m_Cover.gameObject.SetActive(true);
                Transform father = this.transform;
                GameObject go = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PhysicalBuy", 1f, father, ResourceType.UI);
                csBuyTip = go.GetComponent<Tip_PhysicalBuy>();
                csBuyTip.removeCB = PhysicalBuyEnd;
                csBuyTip.Init();
                break;
            default: break;
        }
    }
    public void PhysicalBuyEnd(int operater)
    {
        csBuyTip = null;
        m_Cover.gameObject.SetActive(false);
    }
    // 刷新设施采集数据
    public void InitEvent(int eventID)
    {
        // -1 rebuilds every slot from scratch. Any other ID refreshes only the slot whose
        // m_EventID matches and skips the others.
        if (eventID == -1)
        {
            eventDatas.Clear();
        }
        for (int i = 0; i < m_EventID.Count; i++)
        {
            if (eventID != -1 && eventID != (int)m_EventID[i]) { continue; }
            GameEvent serverData = player.gameEvents.Find(p => p.eventID == (int)(m_EventID[i]));
            // A missing event is only logged; its slot is kept empty so later slots keep their
            // positions.
            if (serverData == null) Debug.LogError("找不到事件： " + m_EventID[i]);

            // 用于显示消费差值
            if (serverData != null && serverData.propCost != null)
            {
                for (int k = 0; k < serverData.propCost.Count; k++)
                {
                    // Records the amount the player holds now, before collection, so each cost can
                    // later be shown as a difference against it.
                    serverData.propCost[k].lastNumber = player.PropAmount(serverData.propCost[k].propID);
                }
            }

            // Overwrites slot i when a full pass has already filled the list, otherwise appends,
            // which keeps eventDatas[i] aligned with m_EventID[i].
            if (eventDatas.Count > i) { eventDatas[i] = serverData; }
            else { eventDatas.Add(serverData); }

            // m_ProductList may be shorter than m_EventID, and empty slots keep their previous
            // display.
            if (m_ProductList.Count > i && serverData != null)
            {
                m_ProductList[i].Init(eventDatas[i]);
            }
        }
    }
    public void EventClicked(int index)
    {
        // Null slots from events the server did not send do nothing. Farm and gold events play
        // their own sound before the reward request is sent.
        if (eventDatas.Count > index && eventDatas[index] != null)
        {
            switch ((UserAttribute)eventDatas[index].eventID)
            {
                case UserAttribute.TimeFarm: Controller.Instance.sound.PlayUISound("Sound_ShouLiang.mp3"); break;
                case UserAttribute.TimeGold: Controller.Instance.sound.PlayUISound("Sound_ShouQian.mp3"); break;
                default: break;
            }
            UILogic.Instance.Request_PropReward(eventDatas[index].eventID, 0, PropReward);
        }
    }
    /// <summary>
    /// parameters[0] is the result code, [1] the event ID and [3] whether to show the reward popup.
    /// Failed results change nothing.
    /// </summary>
    public void PropReward(ArrayList parameters)
    {
        if ((GenerError)parameters[0] == GenerError.OK)
        {
            int eventID = (int)parameters[1];
            int index = eventDatas.FindIndex(p => p != null && p.eventID == eventID);
            if (index != -1)
            {
                // Reloads only the collected event's slot from player.gameEvents.
                InitEvent(eventID);
            }
            if ((bool)parameters[3])
            {
                // The popup is anchored on the same slot index found in eventDatas.
                Transform father = m_ProductList[index].transform;
                Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1f, father, ResourceType.UI).GetComponent<Tip_PropReward>().Init(player.LastReward());
            }
        }
    }
    /// <summary>
    /// 请求活动限次可创建数额
    /// </summary>
    public void Request_LeftAmount()
    {
        // Only events with a usage limit, maxAmount above 1, are sent to ask for their remaining
        // count.
        List<int> eventIDs = new List<int>();
        for (int i = 0; i < player.gameEvents.Count; i++)
        {
            if (player.gameEvents[i].maxAmount > 1)
            {
                eventIDs.Add(player.gameEvents[i].eventID);
            }
        }
        UILogic.Instance.Request_LeftAmount(eventIDs, LeftAmount);
    }
    public void LeftAmount(ArrayList parameters)
    {

    }
    // 接收新消息
    public void MessageNew(MessageData message)
    {
        // System messages are stored but leave the unread marker as it is.
        if (message.type != (int)MessageType.System)
        {
            m_BotImg[0].gameObject.SetActive(true);
        }
        messageDatas.Add(message);
        // Only the newest three are kept: with A, B, C stored, adding D leaves B, C, D.
        if (messageDatas.Count > 3) { messageDatas.RemoveAt(0); }
        MessageDisplay();
    }
    /// <summary>
    /// Each text slot is cleared, then filled oldest first from messageDatas, and slots beyond the
    /// message count stay empty. System messages match no case, so they show an empty "[]" tag.
    /// </summary>
    public void MessageDisplay()
    {
        for (int i = 0; i < m_BotText.Length; i++)
        {
            m_BotText[i].text = "";
            if (messageDatas.Count > i)
            {
                m_BotText[i].text += "<Color=#fbe8bf>";
                m_BotText[i].text += "<Color=#ffb856>[";
                switch ((MessageType)messageDatas[i].type)
                {
                    case MessageType.Camp: m_BotText[i].text += Game.Language.ConvertText("ZhenYing"); break;
                    case MessageType.Guild: m_BotText[i].text += Game.Language.ConvertText("LianMeng"); break;
                    case MessageType.Personal: m_BotText[i].text += Game.Language.ConvertText("SiLiao"); break;
                }
                m_BotText[i].text += "]</Color>";
                m_BotText[i].text += messageDatas[i].userName + ":" + messageDatas[i].message;
                m_BotText[i].text += "</Color>";

            }
        }
    }

}
