/*
 * Drives a gate screen with two parts: a set of event rows and a march form. The event rows are
 * built from the player's game events, and in the march form the player picks one battlefield and
 * fills every hero slot before joining a battle. InitPanel does the one-time wiring and then
 * rebuilds both parts through InitEvent(-1) and InitMarch. Row clicks arrive in
 * EventOperaterClicked and footer buttons in OperaterClicked. Both can open a Tip_SpeedUp popup
 * whose removeCB feeds back into OperaterClicked, where selectEventIndex decides whether Confirm
 * finishes a speed-up or the march. Server replies come back to DiscoverStart, DiscoverEnd and
 * BattleJoin, which refresh the affected part.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Gate : Panel
{
    /// <summary>
    /// Close is pinned to 10, so Confirm and Cancel are 11 and 12. OperaterClicked casts incoming
    /// ints back to this enum, including the ones passed through the Tip_SpeedUp removeCB.
    /// </summary>
    public enum Operater
    {
        Modify,
        March,

        Close = 10,
        Confirm,
        Cancel
    }

    public Image m_TitleImg;

    /// <summary>
    /// Slots 0 to 3 get fixed labels in InitMarch. Slot 4 is the label that is visible only while a
    /// march is under way.
    /// </summary>
    [Header("[>>Text]")]
    public Text[] m_Text;

    /// <summary>
    /// Index 0 closes the panel, 1 opens the hero picker (Modify) and 2 starts the march. Indexes 1
    /// and 2 are hidden while a march is under way.
    /// </summary>
    [Header("[>>Button]")]
    public Button[] m_Btn;

    /// <summary>
    /// Enabled from player.EventNotice for events 115 and 120 respectively, and recomputed on every
    /// event update.
    /// </summary>
    [Header("[>>Notice]")]
    public Image[] mNotice;

    /// <summary>
    /// Defines the row order: entry i pairs with eventDatas[i] and m_PhysicalList[i], and is cast
    /// to int to match GameEvent.eventID.
    /// </summary>
    [Header("[>>Event]")]
    public List<UserAttribute> m_EventID;
    public List<Item_PhysicalEvent> m_PhysicalList;

    [Header("[>>March]")]
    public ToggleGroup m_FieldToggle;
    /// <summary>
    /// Hero picker, hidden until Modify is pressed; its choice comes back through SelectResult.
    /// </summary>
    public Page_HeroSelect m_PageHero;
    public List<Item_HeroSelect> m_HeroList;

    /// <summary>
    /// Kept parallel to m_EventID; an entry is null when the player has no event with that ID.
    /// </summary>
    List<GameEvent> eventDatas;
    /// <summary>
    /// -1 means Confirm finishes the march. Any other value is the row whose speed-up is pending.
    /// EventOperaterClicked sets it, and the March action resets it.
    /// </summary>
    int selectEventIndex;

    List<BattleFieldConfig> fieldDatas;
    List<Toggle> fieldToggleList;
    int selectFieldIndex;

    /// <summary>
    /// The player's heroes, reloaded only when no march is in progress; SelectResult looks chosen
    /// IDs up here.
    /// </summary>
    List<HeroInfo> heroDatas;
    /// <summary>
    /// One hero ID per slot, where 0 marks an empty slot; the March action refuses to continue
    /// while any slot is 0.
    /// </summary>
    List<int> selectHeroIDs;

    /// <summary>
    /// Game event 124; a nonzero startTicker means a march is in progress and the form is shown
    /// locked.
    /// </summary>
    GameEvent marchEvent;
    /// <summary>
    /// Rebuilt on each Increase click as a single entry from Game.Data.SpeedUpCost, with lastNumber
    /// holding the player's current amount.
    /// </summary>
    List<PropData> speedUpCost;
    /// <summary>
    /// Built once from the propCost of event config 124. InitMarch refreshes lastNumber so Confirm
    /// can compare owned against required.
    /// </summary>
    List<PropData> marchCost;

    DateTime fishStart;

    public override void InitPanel()
    {
        base.InitPanel();
        // Everything inside this block runs once per panel instance; the lines after it run on
        // every InitPanel call.
        if (!inited)
        {
            inited = true;

            m_Text[0].color = ColorDefine.colorOrangeText;
            m_Text[1].color = ColorDefine.colorWhiteText;
            m_Text[2].color = ColorDefine.colorGrayText;
            m_Text[3].color = ColorDefine.colorGrayText;
            m_Text[4].color = ColorDefine.colorWhiteText;

            m_PageHero.removeCB = SelectResult;

            fieldToggleList = new List<Toggle>();
            for (int i = 0; i < m_FieldToggle.transform.childCount; i++)
            {
                fieldToggleList.Add(m_FieldToggle.transform.GetChild(i).GetComponent<Toggle>());
                fieldToggleList[i].isOn = false;
                fieldToggleList[i].transform.GetComponentInChildren<Text>().color = ColorDefine.colorWhiteText;
            }

            // Each row learns its own index so that its callback's parameters[0] identifies it in
            // EventOperaterClicked.
            for (int i = 0; i < m_PhysicalList.Count; i++)
            {
                m_PhysicalList[i].index = i;
                m_PhysicalList[i].itemArrCB = EventOperaterClicked;
            }

            m_Btn[0].onClick.AddListener(() =>
            {
                OperaterClicked((int)Operater.Close);
            });
            m_Btn[1].onClick.AddListener(() =>
            {
                OperaterClicked((int)Operater.Modify);
            });
            m_Btn[2].onClick.AddListener(() =>
            {
                OperaterClicked((int)Operater.March);
            });

            marchCost = new List<PropData>();

            marchCost.Clear();
            EventConfig marchConfig = Game.Data.GetEventConfig(124);
            foreach (int key in marchConfig.propCost.Keys)
            {
                PropData data = new PropData
                { propID = key, propAmount = marchConfig.propCost[key] };
                marchCost.Add(data);
            }

            // These lists must exist before InitEvent and InitMarch below use them.
            eventDatas = new List<GameEvent>();
            heroDatas = new List<HeroInfo>();
            selectHeroIDs = new List<int>();

            speedUpCost = new List<PropData>();
        }

        m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Title_ChengMen", m_TitleImg);
        m_PageHero.gameObject.SetActive(false);

        // -1 clears eventDatas and rebuilds every row from scratch.
        InitEvent(-1);
        InitMarch();

        // Pairs with the unsubscribe in RemovePanel. The immediate call sets both notice dots
        // without waiting for an update.
        player.OnEventUpdate += OnEventUpdate;
        OnEventUpdate(-1);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
    }

    public override void RemovePanel()
    {
        player.OnEventUpdate -= OnEventUpdate;
        // Cancels any pending Unity Invoke calls on this component before the panel goes away.
        CancelInvoke();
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
    /// The eventID argument is ignored; both notices are recomputed whatever changed.
    /// </summary>
    public void OnEventUpdate(int eventID)
    {
        mNotice[0].enabled = player.EventNotice(115);
        mNotice[1].enabled = player.EventNotice(120);
    }

    /// <summary>
    /// With -1, rebuilds every row. With a specific ID, refreshes only the rows whose m_EventID
    /// matches. For example, with m_EventID [A, B], InitEvent(B) touches only index 1. For each
    /// event found, every cost's lastNumber is set to the player's current amount so the Start
    /// check can compare owned against required.
    /// </summary>
    public void InitEvent(int eventID)
    {
        if (eventID == -1)
            eventDatas.Clear();

        for (int i = 0; i < m_EventID.Count; i++)
        {
            if (eventID == -1 || eventID == (int)m_EventID[i])
            {
                GameEvent data = player.gameEvents.Find(o => o.eventID == (int)m_EventID[i]);
                // The missing event is only logged; its row keeps a null entry.
                if (data == null)
                {
                    Debug.LogError("找不到事件： " + m_EventID[i]);
                }
                if(data != null && data.propCost!=null)
                {
                    for (int j = 0; j < data.propCost.Count; j++)
                    {
                        data.propCost[j].lastNumber = player.PropAmount(data.propCost[j].propID);
                    }
                }
                
                // Replaces the existing slot, or appends one, so that eventDatas[i] keeps matching
                // m_EventID[i].
                if (eventDatas.Count > i)
                    eventDatas[i] = data;
                else
                    eventDatas.Add(data);

                // A row is re-initialised only if it exists and its event was found; otherwise it
                // keeps its old contents.
                if (m_PhysicalList.Count > i && data != null)
                    m_PhysicalList[i].Init(eventDatas[i]);
            }
        }
    }

    public void InitMarch()
    {
        m_Text[0].text = Game.Language.ConvertText("GongFaDiGuo");
        m_Text[1].text = Game.Language.ConvertText("QingXuanZeZhanChang");
        m_Text[2].text = Game.Language.ConvertText("TiaoZhengZhenRong");
        m_Text[3].text = Game.Language.ConvertText("ChuZheng");
        m_Text[4].gameObject.SetActive(false);
        m_Text[4].text = Game.Language.ConvertText("ZhengZaiGanWangZhanChang");

        fieldDatas = Game.Data.GetBattleFieldConfigs(player.camp);
        // Toggles beyond the number of battlefields for the player's camp are hidden; the visible
        // ones get the battlefield names.
        for (int i = 0; i < fieldToggleList.Count; i++)
        {
            fieldToggleList[i].gameObject.SetActive(fieldDatas.Count>i);
            if (fieldDatas.Count > i)
            {
                fieldToggleList[i].transform.GetComponentInChildren<Text>().text = Game.Language.ConvertText(fieldDatas[i].name);
            }
        }

        // Forbidding switch-off keeps exactly one field toggle on, and toggle 0 is the default.
        m_FieldToggle.allowSwitchOff = false;
        m_FieldToggle.SetAllTogglesOff();
        fieldToggleList[0].isOn = true;

        marchEvent = player.gameEvents.Find(o => o.eventID == 124);

        for (int j = 0; j < marchCost.Count; j++)
        {
            marchCost[j].lastNumber = player.PropAmount(marchCost[j].propID);
        }

        m_Btn[1].gameObject.SetActive(true);
        m_Btn[2].gameObject.SetActive(true);
        for (int i = 0; i < fieldToggleList.Count; i++)
        {
            fieldToggleList[i].interactable = true;
        }

        // A startTicker of 0 gives the editable form. Any other value shows the march in progress
        // with buttons hidden and toggles locked.
        if (marchEvent.startTicker == 0)
        {
            FieldChange(-1);
            selectHeroIDs.Clear();
            // Three zeros give three empty slots that must all be filled before March goes ahead.
            selectHeroIDs.Add(0);
            selectHeroIDs.Add(0);
            selectHeroIDs.Add(0);

            heroDatas.Clear();
            List<int> heroIDs = player.HeroList();
            for (int i = 0; i < heroIDs.Count; i++)
            {
                heroDatas.Add(player.GetHeroInfo(heroIDs[i]));
            }

            for (int i = 0; i < m_HeroList.Count; i++)
            {
                m_HeroList[i].Init(null);
            }
        }
        else
        {
            m_Btn[1].gameObject.SetActive(false);
            m_Btn[2].gameObject.SetActive(false);
            m_Text[4].gameObject.SetActive(true);

            // If player.fieldID is not among this camp's fields, FindIndex gives -1 and toggle 0
            // stays on.
            selectFieldIndex= fieldDatas.FindIndex(o =>o.ID==player.fieldID);
            FieldChange(selectFieldIndex);

            if(selectFieldIndex!=-1)
                fieldToggleList[selectFieldIndex].isOn = true;

            for (int i = 0; i < fieldToggleList.Count; i++)
            {
                fieldToggleList[i].interactable = false;
            }

            selectHeroIDs.Clear();
            // m_HeroList[i] reads selectHeroIDs[i], so player.heroMarch needs at least as many
            // entries as there are hero slots.
            for (int i = 0; i < player.heroMarch.Count; i++)
            {
                selectHeroIDs.Add(player.heroMarch[i]);
            }

            for (int i = 0; i < m_HeroList.Count; i++)
            {
                m_HeroList[i].Init(player.GetHeroInfo(selectHeroIDs[i]));
            }
        }
    }

    public void FieldChange(int index)
    {
    }

    /// <summary>
    /// parameters[0] is the picker's List&lt;int&gt; of hero IDs, copied into selectHeroIDs. Slot i
    /// then shows the matching hero from heroDatas, or empty for 0. An ID not found in heroDatas
    /// also passes null, and IDs beyond the slot count are kept but not shown.
    /// </summary>
    public void SelectResult(ArrayList parameters)
    {
        m_PageHero.gameObject.SetActive(false);

        List<int> source = (List<int>)parameters[0];
        selectHeroIDs.Clear();
        for (int i = 0; i < source.Count; i++)
        {
            selectHeroIDs.Add(source[i]);
        }

        for (int i = 0; i < selectHeroIDs.Count; i++)
        {
            if (m_HeroList.Count > i)
            {
                if (selectHeroIDs[i] != 0)
                {
                    HeroInfo data = heroDatas.Find(o => o.ID == selectHeroIDs[i]);
                    m_HeroList[i].Init(data);
                }
                else
                {
                    m_HeroList[i].Init(null);
                }
            }
        }
    }

    public void OperaterClicked(int index)
    {
        Operater type = (Operater)index;
        switch (type)
        {
            case Operater.Modify:
                Controller.Instance.sound.PlayClickSound();
                m_PageHero.Init(heroDatas, selectHeroIDs);
                m_PageHero.gameObject.SetActive(true);
                break;
            case Operater.March:
                Controller.Instance.sound.PlayClickSound();
                {
                    int selectCount = 0;

                    // Resetting selectEventIndex to -1 makes the popup's Confirm take the march
                    // branch.
                    selectEventIndex = -1;
                    selectFieldIndex = -1;

                    // Only the first fieldDatas.Count toggles are checked, and exactly one of them
                    // must be on; selectFieldIndex keeps it for Request_BattleJoin.
                    for (int i = 0; i < fieldDatas.Count; i++)
                    {
                        if (fieldToggleList[i].isOn)
                        {
                            selectFieldIndex = i;
                            selectCount++;
                        }
                    }

                    if (selectCount != 1)
                    {
                        BoardCast.Instance.BoardMessage("QingXuanZeZhanChang", BoardType.Self);
                        return;
                    }

                    for (int i = 0; i < selectHeroIDs.Count; i++)
                    {
                        if (selectHeroIDs[i] == 0)
                        {
                            BoardCast.Instance.BoardMessage("QingXuanSanWeiChuZhengDeWuJiang", BoardType.Self);
                            return;
                        }
                    }

                    Tip_SpeedUp tipSpeedUp = Manager_Character.Instance.CreateUIItem("UI/NItem/",
                        "Tip_SpeedUp",
                        1f,
                        Controller.Instance.ui.CurrentPanel().gameObject.transform, ResourceType.UI).GetComponent<Tip_SpeedUp>();
                    // The march popup uses marchCost and event 124; its removeCB routes back here.
                    tipSpeedUp.Init(marchCost,124,0);
                    tipSpeedUp.removeCB = OperaterClicked;
                    break;
                }
            case Operater.Close:
                Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
                RemovePanel();
                break;
            case Operater.Confirm:
                // The pending speed-up row is checked against speedUpCost, and the first shortage
                // is reported without sending a request. Passing 1 here, where the End action
                // passes 0, is the only difference between the two DiscoverEnd requests.
                if (selectEventIndex != -1)
                {
                    for (int j = 0; j < speedUpCost.Count; j++)
                    {
                        if (speedUpCost[j].lastNumber < speedUpCost[j].propAmount)
                        {
                            BoardCast.Instance.ShortOfResource(speedUpCost[j].propID);
                            return;
                        }
                    }
                    UILogic.Instance.Request_DiscoverEnd((int)m_EventID[selectEventIndex], 1, DiscoverEnd);
                }
                else
                {
                    // For example, a march cost needing 5 of a prop while lastNumber is 3 reports
                    // that prop as short and sends no battle request.
                    for (int i = 0; i < marchCost.Count; i++)
                    {
                        if (marchCost[i].lastNumber < marchCost[i].propAmount)
                        {
                            BoardCast.Instance.ShortOfResource(marchCost[i].propID);
                            return;
                        }
                    }
                    UILogic.Instance.Request_BattleJoin(selectHeroIDs, fieldDatas[selectFieldIndex].ID, BattleJoin);
                }
                break;
            case Operater.Cancel:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// parameters[0] is the row index and [1] the row's Item_PhysicalEvent.Operater; for Increase,
    /// [2] is a timer passed to Game.Data.SpeedUpCost. selectEventIndex is set before the bounds
    /// check so that a later Confirm targets this row.
    /// </summary>
    public void EventOperaterClicked(ArrayList parameters)
    {
        int index = (int)parameters[0];
        int operate = (int)parameters[1];

        selectEventIndex = index;
        if (eventDatas.Count > index)
        {
            Item_PhysicalEvent.Operater type = (Item_PhysicalEvent.Operater)operate;
            switch (type)
            {
                case Item_PhysicalEvent.Operater.Start:
                    Controller.Instance.sound.PlayClickSound();
                    foreach (PropData data in eventDatas[index].propCost)
                    {
                        if (data.lastNumber < data.propAmount)
                        {
                            BoardCast.Instance.ShortOfResource(data.propID);
                            return;
                        }
                    }

                    // The daily-count check applies only to events with maxAmount above 1. For
                    // example, maxAmount 3 with currentAmount 0 is refused, while maxAmount 1
                    // skips the check.
                    if (eventDatas[index].maxAmount > 1 && eventDatas[index].currentAmount <= 0)
                    {
                        BoardCast.Instance.BoardMessage("JinRiCiShuYiYongWan", BoardType.Self);
                        return;
                    }

                    UILogic.Instance.Request_DiscoverStart((int)m_EventID[index], DiscoverStart);
                    break;
                case Item_PhysicalEvent.Operater.Increase:
                    Controller.Instance.sound.PlayClickSound();
                    {
                    int timer = (int)parameters[2];
                        speedUpCost.Clear();

                        PropData cost = Game.Data.SpeedUpCost(timer);
                        cost.lastNumber = player.PropAmount(cost.propID);
                        speedUpCost.Add(cost);

                        Tip_SpeedUp tipSpeedUp = Manager_Character.Instance.CreateUIItem("UI/NItem/",
                            "Tip_SpeedUp",
                            1f,
                            Controller.Instance.ui.CurrentPanel().gameObject.transform, ResourceType.UI).GetComponent<Tip_SpeedUp>();
                        tipSpeedUp.Init(speedUpCost, (int)m_EventID[index], 0);
                        tipSpeedUp.removeCB = OperaterClicked;
                    }
                    break;
                case Item_PhysicalEvent.Operater.End:
                    Controller.Instance.sound.PlayClickSound();
                    UILogic.Instance.Request_DiscoverEnd((int)m_EventID[index], 0, DiscoverEnd);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// parameters[0] is the result and [1] the event ID; on success only that event's row is
    /// refreshed.
    /// </summary>
    public void DiscoverStart(ArrayList parameters)
    {
        GenerError error = (GenerError)parameters[0];
        if (error == GenerError.Success)
        {
            int eventID = (int)parameters[1];
            if (eventDatas.FindIndex(o => o != null && o.eventID == eventID) != -1)
            {
                InitEvent(eventID);
            }
        }
    }

    public void DiscoverEnd(ArrayList parameters)
    {
        GenerError error = (GenerError)parameters[0];
        if (error == GenerError.Success)
        {
            int eventID = (int)parameters[1];
            int index = eventDatas.FindIndex(o => o != null && o.eventID == eventID);
            if (index != -1)
            {
                InitEvent(eventID);
            }
            // parameters[2] decides whether a reward popup is shown. The popup is anchored to the
            // first button of the row found for the event, and filled from player.LastReward().
            if ((bool)parameters[2])
            {
                Transform cenlink = m_PhysicalList[index].mBtn[0].transform;
                Tip_PropReward tipReward = Manager_Character.Instance.CreateUIItem("UI/NItem/",
                    "Tip_PropReward",
                    1f,
                    cenlink,
                    ResourceType.UI).GetComponent<Tip_PropReward>();

                tipReward.Init(player.LastReward());
            }
        }
    }

    /// <summary>
    /// On success, InitMarch runs again and picks the editable or locked layout from
    /// marchEvent.startTicker.
    /// </summary>
    public void BattleJoin(ArrayList parameters)
    {
        GenerError error = (GenerError)parameters[0];
        if (error == GenerError.Success)
        {
            InitMarch();
        }
    }
}
