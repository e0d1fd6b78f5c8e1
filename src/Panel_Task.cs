/*
 * Lists the player's tasks by category and shows the selected one's rewards plus a single action
 * that depends on its state. Selecting a page filters player.taskEvents into typeEvents and
 * selects the first entry. TaskClicked then sets the reward slots and either a completed label, a
 * Pay/End/Forward/Start button, or a countdown driven by TimeLeft through InvokeRepeating. Button
 * actions go through OperationClicked, which sends task start and end requests or opens a cost tip
 * whose confirm also returns through OperationClicked. TaskStart and TaskEnd write the server's
 * updated GameEvent back into typeEvents and re-render the selected row. myData, selectIndex and
 * startTime tie these steps together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Task : Panel
{
    public Image m_TitleImg;
    public Text[] m_Text;
    public Image[] m_Img;
    public Slider m_Slider;
    public Button[] m_Btn;
    public List<Item_Prop> m_PropList;
    public Item_ButtonList m_ButtonList;
    public Item_PageList m_PageList;
    public Item_PropList m_TaskList;

    public Transform rewardTransform;

    /// <summary>
    /// Current page category; NewRoyalMission appends only while this is RoyalMission.
    /// </summary>
    public TaskType selectTaskType;
    /// <summary>
    /// Index into typeEvents of the shown task; TaskStart and TaskEnd re-render only when the
    /// reply's task sits at this index.
    /// </summary>
    public int selectIndex;

    /// <summary>
    /// Reward entries built for the selected task, in the same order as the m_PropList slots, so
    /// PropClicked can map a slot index back to a prop id.
    /// </summary>
    private List<PropInfo> tempReward = new List<PropInfo>();
    private List<GameEvent> typeEvents;
    private GameEvent myData;
    /// <summary>
    /// Shared by the Pay and Increase tips, so Confirm checks whichever cost list was built last.
    /// </summary>
    private List<PropData> speedUpCost;
    /// <summary>
    /// Start of the selected timed task's countdown, copied from myData when the countdown begins;
    /// Increase and TimeLeft measure elapsed time from it.
    /// </summary>
    private DateTime startTime;                                  //开始时间


    /// <summary>
    /// Close is 10, so Confirm is 11 and Cancel is 12; tips call OperationClicked with these
    /// values.
    /// </summary>
    public enum Operater
    {
        Start = 0,
        End = 1,
        Increase = 2,
        Pay = 3,
        Forward = 4,
        Close = 10,
        Confirm,
        Cancel,
    }

    /// <summary>
    /// One-time wiring is guarded by inited, while the title and label sprites, list states and the
    /// initial selection are redone on every open.
    /// </summary>
    public override void InitPanel()
    {
        base.InitPanel();
        if (!inited)
        {
            inited = true;

            // The slider only displays countdown progress and cannot be dragged.
            m_Slider.interactable = false;
            m_Text[0].color = ColorDefine.colorWhiteText;
            m_Text[2].color = ColorDefine.colorWhiteText;
            m_Text[1].color = ColorDefine.colorGrayText;

            m_ButtonList.itemIntCB = ButtonClicked;
            m_ButtonList.Init();

            m_PageList.itemIntCB = PageClicked;
            m_PageList.Init();

            m_TaskList.itemIntCB = TaskClicked;

            m_Btn[0].onClick.AddListener(delegate () { OperationClicked((int)Operater.Close); });
            m_Btn[2].onClick.AddListener(delegate () { OperationClicked((int)Operater.Increase); });

            typeEvents = new List<GameEvent>();
            speedUpCost = new List<PropData>();
        }

        m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Title_RenWu", m_TitleImg);
        m_Img[0].sprite = Game.Resource.LoadSprite(SpriteType.Text, "Label_YiWanCheng", m_Img[0]);
        m_ButtonList.UpdateStateOn(true);
        m_PageList.UpdateStateOn(true);
        // Any countdown left running from the previous opening is stopped before the default
        // selection.
        CancelInvoke();
        // Each open selects button 1 and page 0 again, so the panel does not keep the choice from
        // its last opening.
        m_ButtonList.ItemClicked(1);
        m_PageList.ItemClicked(0);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
    }

    public override void RemovePanel()
    {
        m_ButtonList.UpdateStateOn(false);
        m_PageList.UpdateStateOn(false);
        CancelInvoke();
        base.RemovePanel();
    }

    public override void HidePanel()
    {
        base.HidePanel();
    }

    //有任务完成
    public void OnTaskUpdate(int taskID)
    {
    }

    public override void OnTimeUpdate(float deltaTime)
    {
        
    }

    /// <summary>
    /// Stops the previous task's countdown and replaces typeEvents with the tasks of the requested
    /// category. It then rebuilds the list and selects the first task, or hides the reward area and
    /// the selection marker when the list is empty.
    /// </summary>
    public void InitTaskList(int type)
    {
        CancelInvoke("TimeLeft");
        typeEvents.Clear();
        TaskType taskType = (TaskType)type;
        switch (taskType)
        {
            case TaskType.NormalTask:
                // Normal tasks are those with config.type2 equal to 0 or 2, and royal missions
                // those with type2 equal to 1; FindAll returns a new list, so the earlier Clear
                // matters only for Recycle.
                typeEvents = player.taskEvents.FindAll(o => o.config.type2 == 0 || o.config.type2 == 2);
                break;
            case TaskType.RoyalMission:
                typeEvents = player.taskEvents.FindAll(o => o.config.type2 == 1);
                break;
            case TaskType.Recycle:
                // Recycle leaves typeEvents empty, so the list is shown empty.
                break;
        }
        List<object> dataList = new List<object>();
        for (int i = 0; i < typeEvents.Count; i++)
        {
            dataList.Add(typeEvents[i]);
        }
        m_TaskList.Init(dataList);

        // The reward area is visible only when there is a task to describe.
        rewardTransform.gameObject.SetActive(typeEvents.Count > 0);
        if (typeEvents.Count > 0)
        {
            m_TaskList.ItemClicked(0);
        }
        else
        {
            if(m_TaskList.selectTarget != null)
            {
                m_TaskList.selectTarget.gameObject.SetActive(false);
            }
        }
    }
    
    public void PropClicked(int index)
    {
        // Slot clicks outside the built reward range are ignored.
        if(tempReward.Count > index)
        {
            BoardCast.Instance.PropTip(tempReward[index].ID);
        }
    }

    public void TaskClicked(int index)
    {
        // Builds the reward slots, hides all state widgets, then shows exactly the one that fits
        // the task. A finished task shows only the completed label. An instant task (config.type
        // 1) shows Pay, End or Forward. Any other type shows either a countdown or Start. A task
        // with maxAmount above 1 and currentAmount of 0 shows no action at all, for example
        // maxAmount 3 with currentAmount 0.
        CancelInvoke("TimeLeft");
        selectIndex = index;
        myData = typeEvents[index];
        m_Text[0].text = Game.Language.ConvertText("JiangLi");
        EventConfig config = myData.config;

        // 道具
        tempReward.Clear();
        if(config.propReward.Count > 0)
        {
            // propReward maps prop id to amount; each entry becomes a PropInfo carrying the
            // config's type and the reward amount.
            foreach (var item in config.propReward.Keys)
            {
                var itemConfig = Game.Data.GetPropConfig(item);
                var itemInfo = itemConfig.ConfigToInfo();
                itemInfo.propType = itemConfig.type;
                itemInfo.amount = config.propReward[item];
                tempReward.Add(itemInfo);
            }
        }
        // Slots beyond the reward count are hidden, and rewards beyond the number of slots are not
        // shown.
        for (int i = 0; i < m_PropList.Count; i++)
        {
            m_PropList[i].gameObject.SetActive(tempReward.Count > i);
            if(tempReward.Count > i)
            {
                m_PropList[i].index = i;
                m_PropList[i].itemIntCB = PropClicked;
                m_PropList[i].Init(tempReward[i]);
            }
        }

        // Reset before choosing a state, so widgets from the previously selected task do not stay
        // visible.
        m_Slider.gameObject.SetActive(false);
        m_Btn[1].gameObject.SetActive(false);
        m_Btn[2].gameObject.SetActive(false);
        m_Img[0].gameObject.SetActive(false);

        //已完成
        if (myData.finishFlag)
        {
            // A finished task shows only the completed label and skips the action buttons.
            m_Img[0].gameObject.SetActive(true);
            return;
        }
        
        if (config.type == 1)//立即任务
        {
            // Outstanding prop costs take precedence: Pay is offered first, then End when
            // rewardAmount is positive, otherwise Forward.
            if (myData.maxAmount <= 1 || myData.currentAmount > 0)
            {
                if (myData.propCost.Count > 0)
                {
                    m_Text[1].text = Game.Language.ConvertText("JiaoNa");
                    //可领取按钮
                    m_Btn[1].gameObject.SetActive(true);
                    // m_Btn[1] is reused for every action, so old listeners are removed first and
                    // a click fires only the current action.
                    m_Btn[1].onClick.RemoveAllListeners();
                    m_Btn[1].onClick.AddListener(delegate () { OperationClicked((int)Operater.Pay); });
                }
                else if (myData.rewardAmount > 0)
                {
                    m_Text[1].text = Game.Language.ConvertText("WanCheng");
                    //可领取按钮
                    m_Btn[1].gameObject.SetActive(true);
                    m_Btn[1].onClick.RemoveAllListeners();
                    m_Btn[1].onClick.AddListener(delegate () { OperationClicked((int)Operater.End); });
                }
                else
                {
                    m_Text[1].text = Game.Language.ConvertText("QianWang");
                    //可领取按钮
                    m_Btn[1].gameObject.SetActive(true);
                    m_Btn[1].onClick.RemoveAllListeners();
                    m_Btn[1].onClick.AddListener(delegate () { OperationClicked((int)Operater.Forward); });
                }
            }
        }
        else
        {
            if(myData.maxAmount <= 1 || myData.currentAmount > 0)
            {
                // A non-zero startTicker means the task is already running, so the countdown is
                // shown instead of Start.
                if(myData.startTicker != 0)
                {
                    startTime = myData.startTime;
                    m_Slider.gameObject.SetActive(true);
                    m_Btn[2].gameObject.SetActive(true);
                    Debug.Log("startTime: " + startTime);
                    // TimeLeft runs at once and then every second until CancelInvoke stops it on
                    // reselection, page change or removal.
                    InvokeRepeating("TimeLeft", 0f, 1f);
                }
                else
                {
                    m_Text[1].text = Game.Language.ConvertText("KaiShi");
                    //可领取按钮
                    m_Btn[1].gameObject.SetActive(true);
                    m_Btn[1].onClick.RemoveAllListeners();
                    m_Btn[1].onClick.AddListener(delegate () { OperationClicked((int)Operater.Start); });
                }
            }
        }
    }

    //时间更新
    public void TimeLeft()
    {
        // Recomputes the countdown from wall-clock time rather than adding up ticks. With timeCost
        // 600 and 150.7 seconds elapsed, remainTime is 600 - 150 = 450 and the slider reads
        // 150/600 = 0.25. Once elapsed reaches timeCost, the countdown is swapped for a claim
        // button.
        if (myData.startTicker != 0)
        {
            TimeSpan passTimeSpan = Tools.Now() - startTime;
            if (passTimeSpan.TotalSeconds < myData.timeCost)
            {
                int remainTime = myData.timeCost - (int)passTimeSpan.TotalSeconds;
                m_Btn[2].gameObject.SetActive(true);
                m_Slider.gameObject.SetActive(true);
                m_Slider.value = (float)(myData.timeCost - remainTime) / myData.timeCost;
                m_Text[2].text = Tools.TimeFormFullTime(remainTime);
            }
            else
            {
                // The slider being active marks the countdown as still on screen, so the swap to
                // the claim button happens once even though the repeating call keeps firing.
                if (m_Slider.gameObject.activeSelf)
                {
                    //可领取按钮
                    m_Btn[2].gameObject.SetActive(false);
                    m_Slider.gameObject.SetActive(false);
                    m_Text[1].text = Game.Language.ConvertText("LingQu");
                    m_Btn[1].gameObject.SetActive(true);
                    m_Btn[1].onClick.RemoveAllListeners();
                    m_Btn[1].onClick.AddListener(delegate () { OperationClicked((int)Operater.End); });
                    // The list row is redrawn so that it can reflect the finished countdown.
                    m_TaskList.ItemUpdate(selectIndex, typeEvents[selectIndex]);
                }
            }
        }     
    }


    //按钮操作
    public void PageClicked(int index)
    {
        Controller.Instance.sound.PlayClickSound();

        // The page's task type decides which tasks are listed.
        selectTaskType = m_PageList.mTaskData[index];
        InitTaskList((int)selectTaskType);
    }

    public void ButtonClicked(int index)
    {
        Controller.Instance.sound.PlayClickSound();

        PanelID panel = m_ButtonList.mData[index];
        switch (panel)
        {
            // Only the Panel_Aim entry acts: it records that target in the inherited parameters
            // list before the panel is removed.
            case PanelID.Panel_Aim:
                parameters = new ArrayList();
                parameters.Add(panel);
                RemovePanel();
                break;
        }
    }

    public void OperationClicked(int index)
    {
        Operater operater = (Operater)index;
        switch (operater)
        {
            case Operater.Forward:
                {
                    //出现传送门
                    Controller.Instance.sound.PlayClickSound();

                    // Only a connectID of 1001 leads anywhere, by closing with Panel_Gate recorded
                    // in parameters; other values just play the click.
                    if (myData.connectID == 1001)
                    {
                        parameters = new ArrayList();
                        parameters.Add(PanelID.Panel_Gate);
                        RemovePanel();
                    }
                }
                break;
            case Operater.Start:
                Controller.Instance.sound.PlayClickSound();
                UILogic.Instance.Request_TaskStart(myData.eventID, TaskStart);
                break;
            case Operater.End:
                Controller.Instance.sound.PlayClickSound();
                // Flag 0 ends the task normally; the speed-up path in Confirm sends 1 instead.
                UILogic.Instance.Request_TaskEnd(myData.eventID, 0, TaskEnd);
                break;
            case Operater.Pay:
                {
                    //支付道具
                    Controller.Instance.sound.PlayClickSound();

                    if (myData.propCost.Count > 0)
                    {
                        speedUpCost.Clear();
                        for (int i = 0; i < myData.propCost.Count; i++)
                        {
                            // Fresh PropData copies are made so that the lastNumber captured for
                            // the tip does not alter myData.propCost.
                            PropData property = new PropData();
                            property.propID = myData.propCost[i].propID;
                            property.propAmount = myData.propCost[i].propAmount;
                            property.lastNumber = player.PropAmount(property.propID);
                            speedUpCost.Add(property);
                        }
                        GameObject tipParent = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_SpeedUp", 1f, Controller.Instance.ui.CurrentPanel().gameObject.transform, ResourceType.UI);
                        Tip_SpeedUp speedUp = tipParent.GetComponent<Tip_SpeedUp>();
                        // Mode 2 opens the tip for paying task costs, while Increase passes 0;
                        // both report back through OperationClicked.
                        speedUp.Init(speedUpCost, myData.eventID, 2);
                        speedUp.removeCB = OperationClicked;
                    }
                }
                break;
            case Operater.Increase:
                {
                    //追加时间
                    Controller.Instance.sound.PlayClickSound();

                    // Remaining seconds are measured from startTime at the moment of the click,
                    // and they set the speed-up price.
                    int remainTime = myData.timeCost - (int)(Tools.Now() - startTime).TotalSeconds;
                    speedUpCost.Clear();
                    PropData property = Game.Data.SpeedUpCost(remainTime);
                    property.lastNumber = player.PropAmount(property.propID);
                    speedUpCost.Add(property);

                    GameObject tipParent = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_SpeedUp", 1f, Controller.Instance.ui.CurrentPanel().gameObject.transform, ResourceType.UI);
                    Tip_SpeedUp speedUp = tipParent.GetComponent<Tip_SpeedUp>();
                    speedUp.Init(speedUpCost, myData.eventID, 0);
                    speedUp.removeCB = OperationClicked;
                }
                break;
            case Operater.Confirm:
                {
                    //道具确认
                    for (int i = 0; i < speedUpCost.Count; i++)
                    {
                        // The first cost whose captured holding is below propAmount shows a
                        // shortage notice and cancels the request.
                        if (speedUpCost[i].lastNumber < speedUpCost[i].propAmount)
                        {
                            BoardCast.Instance.ShortOfResource(speedUpCost[i].propID);
                            return;
                        }
                    }
                    // A task with prop costs came through Pay and ends with flag 0; otherwise the
                    // tip was a speed-up and flag 1 is sent.
                    if (myData.propCost.Count > 0)
                    {
                        UILogic.Instance.Request_TaskEnd(myData.eventID, 0, TaskEnd);
                    }
                    else
                    {
                        UILogic.Instance.Request_TaskEnd(myData.eventID, 1, TaskEnd);
                    }
                }
                break;
            case Operater.Close:
                Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
                // Closing records Panel_Main in parameters before removal.
                parameters = new ArrayList();
                parameters.Add(PanelID.Panel_Main);
                RemovePanel();
                break;
            case Operater.Cancel:
                break;
        }
    }

    //有新的皇家任务，新增
    public void NewRoyalMission(int taskID)
    {
        // A new royal mission is appended to the visible list only while the royal page is open;
        // otherwise it appears the next time that page is built.
        if(selectTaskType == TaskType.RoyalMission)
        {
            GameEvent newTask = player.taskEvents.Find(o => o.eventID == taskID);
            if(newTask != null)
            {
                typeEvents.Add(newTask);
                m_TaskList.AddItem(typeEvents.Count - 1, newTask);
            }
        }
    }

    //任务开始
    public void TaskStart(ArrayList parameters)
    {
        int result = (int)parameters[0];
        GenerError error = (GenerError)result;
        switch (error)
        {
            case GenerError.CommandOK:
                {
                    int eventID = (int)parameters[1];
                    // The server's updated copy from player.taskEvents replaces the cached entry,
                    // so later clicks read the new state.
                    int index = typeEvents.FindIndex(o => o.eventID == eventID);
                    if (index != -1)
                    {
                        typeEvents[index] = player.taskEvents.Find(o => o.eventID == eventID);
                    }

                    // Only the selected row is re-rendered and re-clicked, which redraws its
                    // buttons and restarts its countdown; other rows just keep the new data.
                    if(index == selectIndex)
                    {
                        m_TaskList.ItemUpdate(selectIndex, typeEvents[selectIndex]);
                        m_TaskList.ItemClicked(selectIndex);
                    }
                }
                break;
        }
    }


    //任务结束
    public void TaskEnd(ArrayList parameters)
    {
        int result = (int)parameters[0];
        GenerError error = (GenerError)result;
        switch (error)
        {
            case GenerError.CommandOK:
                {
                    int eventID = (int)parameters[1];
                    int index = typeEvents.FindIndex(o => o.eventID == eventID);
                    if (index != -1)
                    {
                        typeEvents[index] = player.taskEvents.Find(o => o.eventID == eventID);
                    }
                
                    //刷新按钮状态
                    if (index == selectIndex)
                    {
                        m_TaskList.ItemUpdate(selectIndex, typeEvents[selectIndex]);
                        m_TaskList.ItemClicked(selectIndex);
                    }
                
                    //任务自动领取，显示奖励
                    bool full = (bool)parameters[2];
                    // When set, a reward tip is attached under the action button and filled from
                    // player.LastReward().
                    if (full)
                    {
                        Transform parentTransform = m_Btn[1].transform;
                        GameObject tipProp = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1f, parentTransform, ResourceType.UI);
                        tipProp.GetComponent<Tip_PropReward>().Init(player.LastReward());
                    }
                }
                break;
        }
    }
}
