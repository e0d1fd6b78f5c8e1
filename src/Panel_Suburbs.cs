/*
 * Shows a fixed set of timed events, one per entry of m_EventID, each drawn by the
 * Item_PhysicalEvent at the same list position. InitPanel wires each item's callback to
 * EventOperaterClicked and then rebuilds every row from player.gameEvents. A row can start its
 * event, end it, or open a speed-up tip whose confirm comes back through OperationClicked. The
 * server replies reach PhysicalEventStart or PhysicalEventEnd, which refresh only the affected row
 * through InitEvent. PhysicalEventEnd can also pop reward tips. m_EventID, eventDatas and
 * m_PhysicalList are kept aligned by index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Suburbs : Panel
{
    public Image m_TitleImg;
    public List<Item_PhysicalEvent> m_PhysicalList;
    public List<UserAttribute> m_EventID;
    public Button[] m_Btn;
    /// <summary>
    /// Cached GameEvent objects from player.gameEvents, in m_EventID order, so eventDatas[i] is the
    /// data shown by m_PhysicalList[i].
    /// </summary>
    private List<GameEvent> eventDatas;
    /// <summary>
    /// Row index of the last item click; Confirm uses it to pick the event id, so it must be set
    /// before the speed-up tip is confirmed.
    /// </summary>
    private int selectEventIndex;
    /// <summary>
    /// Costs shown in the open speed-up tip, with lastNumber captured when the tip was built;
    /// Confirm checks these values rather than re-reading holdings.
    /// </summary>
    private List<PropData> speedUpCost;
    /// <summary>
    /// Random reward list from the last end reply; it is reset to null before each reply is read.
    /// </summary>
    private List<PropData> randomReward;
    private DateTime fishStart;

    /// <summary>
    /// Close is 10, so Confirm is 11 and Cancel is 12, while Event is set apart at 1; values passed
    /// to OperationClicked are cast straight to this enum.
    /// </summary>
    public enum Operater
    {
        Close = 10,
        Confirm,
        Cancel,
        Event = 1,                                   //体力
    }

    /// <summary>
    /// Listeners and lists are created only on the first call because of the inited flag, but the
    /// title sprite and the full event refresh run on every call.
    /// </summary>
    public override void InitPanel()
    {
        base.InitPanel();
        if(!inited)
        {
            inited = true;

            languageList = new List<string>();
            languageList.Add("商店");

            for (int i = 0; i < m_PhysicalList.Count; i++)
            {
                m_PhysicalList[i].index = i;
                // Each item reports clicks as an ArrayList that starts with this index, which
                // EventOperaterClicked uses to find the row.
                m_PhysicalList[i].itemArrCB = EventOperaterClicked;
            }

            m_Btn[0].onClick.AddListener(delegate () { OperationClicked((int)Operater.Close); });

            eventDatas = new List<GameEvent>();
            speedUpCost = new List<PropData>();
        }

        m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Title_JiaoWai", m_TitleImg);
        // Passing -1 clears eventDatas and rebuilds every row.
        InitEvent(-1);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
    }

    public override void RemovePanel()
    {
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

    //初始化数据
    public void InitEvent(int eventID)
    {
        // With -1 the cache is emptied and refilled in order, for example three ids give
        // eventDatas[0..2]; any other value refreshes only the row whose id matches.
        if (eventID == -1)
        {
            eventDatas.Clear();
        }
        for (int i = 0; i < m_EventID.Count; i++)
        {
            // A row is rebuilt when this is a full refresh or when its id is the one requested.
            if(eventID == -1 || eventID == (int)m_EventID[i])
            {
                GameEvent gameEvent = player.gameEvents.Find(o => o.eventID == (int)m_EventID[i]);
                if (gameEvent == null)
                {
                    Debug.LogError("找不到事件： " + m_EventID[i]);
                    return;
                }
                // A missing event is logged and stops the refresh above, so gameEvent is not
                // null here.
                if (gameEvent.propCost != null)
                {
                    for (int j = 0; j < gameEvent.propCost.Count; j++)
                    {
                        // lastNumber holds the player's current amount of each cost prop, so the
                        // row can compare holdings against propAmount.
                        gameEvent.propCost[j].lastNumber = player.PropAmount(gameEvent.propCost[j].propID);
                    }
                }
                
                // On a partial refresh the slot already exists and is overwritten in place; on a
                // full refresh the list was cleared, so rows are appended.
                if (eventDatas.Count > i)
                {
                    eventDatas[i] = gameEvent;
                }
                else
                {
                    eventDatas.Add(gameEvent);
                }

                if (m_PhysicalList.Count > i)
                {
                    m_PhysicalList[i].Init(eventDatas[i]);
                }
            }
        }
    }

    //根据道具变化刷新界面
    public void PhysicalUpdate()
    {
        // Re-reads holdings for every cost of every cached event and pushes each new amount to the
        // matching row; rows without an item are only updated in data.
        for (int i = 0; i < eventDatas.Count; i++)
        {
            if (eventDatas[i].propCost != null)
            {
                for (int j = 0; j < eventDatas[i].propCost.Count; j++)
                {
                    PropData property = eventDatas[i].propCost[j];
                    property.lastNumber = player.PropAmount(property.propID);

                    if (m_PhysicalList.Count > i)
                    {
                        m_PhysicalList[i].PhysicalUpdate(property.propID, property.lastNumber);
                    }
                }
            }
        }
    }


    //按钮操作

    public void OperationClicked(int index)
    {
        Operater operater = (Operater)index;
        switch (operater)
        {
            case Operater.Close:
                Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
                RemovePanel();
                break;
            case Operater.Confirm:
                // Every cost captured in speedUpCost must be covered, and the first short prop
                // shows a shortage notice and sends nothing.
                for (int i = 0; i < speedUpCost.Count; i++)
                {
                    if (speedUpCost[i].lastNumber < speedUpCost[i].propAmount)
                    {
                        BoardCast.Instance.ShortOfResource(speedUpCost[i].propID);
                        return;
                    }
                }

                // Flag 1 marks this as an end request paid for by speed-up, as opposed to the
                // plain end with flag 0 from the row's End button.
                UILogic.Instance.Request_PhysicalEventEnd((int)m_EventID[selectEventIndex], 1, PhysicalEventEnd);
                break;
            case Operater.Event:
            case Operater.Cancel:
                break;
        }
    }

    public void EventOperaterClicked(ArrayList parameters)
    {
        // parameters[0] is the row index and parameters[1] is an Item_PhysicalEvent.Operater
        // value; Increase also reads a remaining time from parameters[2].
        int index = (int)parameters[0];
        int operater = (int)parameters[1];

        // The selection is stored before the bounds check, so an out-of-range index still changes
        // it.
        selectEventIndex = index;

        if (eventDatas.Count > index)
        {
            Item_PhysicalEvent.Operater eventOperater = (Item_PhysicalEvent.Operater)operater;
            switch (eventOperater)
            {
                case Item_PhysicalEvent.Operater.Start:
                    Controller.Instance.sound.PlayClickSound();
                    //校验资源是否够
                    for (int i = 0; eventDatas[index].propCost != null && i < eventDatas[index].propCost.Count; i++)
                    {
                        // Holdings are re-read for each cost, and the loop returns at the first
                        // prop below its required amount.
                        PropData property = eventDatas[index].propCost[i];
                        property.lastNumber = player.PropAmount(property.propID);
                        if (property.lastNumber < property.propAmount)
                        {
                            BoardCast.Instance.ShortOfResource(property.propID);
                            return;
                        }
                    }
                    // Reached when every cost is covered, including when propCost is null or
                    // empty.
                    UILogic.Instance.Request_PhysicalEventStart((int)m_EventID[index], PhysicalEventStart);
                    break;
                case Item_PhysicalEvent.Operater.Increase:
                    {
                        Controller.Instance.sound.PlayClickSound();
                        int remainTime = (int)parameters[2];
                    
                        speedUpCost.Clear();
                        // The speed-up price comes from the remaining seconds and is held as a
                        // single PropData, replacing any earlier cost list.
                        PropData property = Game.Data.SpeedUpCost(remainTime);
                        property.lastNumber = player.PropAmount(property.propID);
                        speedUpCost.Add(property);
                    
                        GameObject tipParent = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_SpeedUp", 1f, Controller.Instance.ui.CurrentPanel().gameObject.transform, ResourceType.UI);
                        tipParent.transform.SetAsLastSibling();
                        Tip_SpeedUp speedUp = tipParent.GetComponent<Tip_SpeedUp>();
                        // The tip gets OperationClicked as its callback, so its confirm arrives
                        // here as an Operater value and acts on selectEventIndex.
                        speedUp.Init(speedUpCost, (int)m_EventID[index], 0);
                        speedUp.removeCB = OperationClicked;
                    }
                    break;
                case Item_PhysicalEvent.Operater.End:
                    {
                        Controller.Instance.sound.PlayClickSound();
                        // Flag 0 asks to end the event without paying for speed-up.
                        UILogic.Instance.Request_PhysicalEventEnd((int)m_EventID[index], 0, PhysicalEventEnd);
                    }
                    break;
            }
        }
    }

    //开启地探
    public void PhysicalEventStart(ArrayList parameters)
    {
        // Any result other than CommandOK leaves the panel unchanged.
        int result = (int)parameters[0];
        if (result == (int)GenerError.CommandOK)
        {
            int eventID = (int)parameters[1];
            // Only an event this panel shows is refreshed, and only its own row.
            if (eventDatas.FindIndex(o => o.eventID == eventID) != -1)
            {
                InitEvent(eventID);
            }
        }
    }

    //结束地探
    public void PhysicalEventEnd(ArrayList parameters)
    {
        int result = (int)parameters[0];
        if (result == (int)GenerError.CommandOK)
        {
            int eventID = (int)parameters[1];
            // The reply's layout is: [0] result, [1] event id, [2] probability, [3] random reward
            // list, [4] flag for the item-reward tip.
            int index = eventDatas.FindIndex(o => o.eventID == eventID);
            if (index != -1)
            {
                InitEvent(eventID);
            }

            //弹出道具奖励
            bool full = (bool)parameters[4];
            // When set, the reward tip is built under the first button of the ended event's row
            // and filled from player.LastReward().
            if (full)
            {
                Transform parentTransform = m_PhysicalList[index].mBtn[0].transform;
                GameObject tipProp = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1f, parentTransform, ResourceType.UI);
                tipProp.GetComponent<Tip_PropReward>().Init(player.LastReward());
            }

            //弹出随机奖励
            randomReward = null;
            // A probability of 0 skips the random-reward tip, and so does a null list.
            int probability = (int)parameters[2];
            if (probability != 0)
            {
                randomReward = (List<PropData>)parameters[3];
                if (randomReward != null)
                {
                    GameObject prefab = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_Event", 1f, Controller.Instance.ui.CurrentPanel().gameObject.transform, ResourceType.UI);
                    Tip_Event tipEvent = prefab.GetComponent<Tip_Event>();
                    tipEvent.Init(probability, randomReward, true);
                }
            }
        }
    }
}
