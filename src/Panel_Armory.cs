/*
 * Lists a fixed set of timed events, each shown by one Item_PhysicalEvent, and handles starting,
 * speeding up and ending them. m_EventID, eventDatas and m_PhysicalList are parallel by index:
 * slot i holds the event ID, its current GameEvent, and the item that displays it. Item clicks
 * arrive in EventOperaterClicked, which checks resource costs before sending a start or end
 * request through UILogic. The replies from those requests rebuild the affected slot with
 * InitEvent and may pop reward tips. A speed-up opens a Tip_SpeedUp whose confirm or cancel comes
 * back through OperationClicked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Panel_Armory : Panel
{
    public Image m_TitleImg;
    public Button[] m_Btn;
    /// <summary>
    /// The event IDs shown by this panel, in display order; index i matches eventDatas[i] and
    /// m_PhysicalList[i].
    /// </summary>
    public List<UserAttribute> m_EventID;
    public List<Item_PhysicalEvent> m_PhysicalList;

    List<GameEvent> eventDatas;

    /// <summary>
    /// Filled only by the Increase action and read by Confirm, so a confirm always checks the cost
    /// of the most recent speed-up prompt.
    /// </summary>
    List<PropData> speedUpCost;
    /// <summary>
    /// Set from each item click, even one that is then ignored, and used by Confirm to pick the
    /// event to end.
    /// </summary>
    private int selectEventIndex;

    DateTime fishStart;

    List<PropData> randomReward;

    public enum Operater
    {
        Event = 1,
        Close = 10,
        /// <summary>
        /// Confirm 11 and Cancel 12 equal the values Tip_SpeedUp passes to its removeCB, which is
        /// set to OperationClicked here, so its buttons map onto these cases directly.
        /// </summary>
        Confirm = 11,
        Cancel = 12
    }

    public override void InitPanel()
    {
        base.InitPanel();
        if (!inited)
        {
            inited = true;
            languageList = new List<string>();
            languageList.Add("商店");

            for (int i = 0; i < m_PhysicalList.Count; i++)
            {
                // Each item keeps its own index so its callback can report which slot was clicked.
                m_PhysicalList[i].index = i;
                m_PhysicalList[i].itemArrCB = new CallbackWithArray(EventOperaterClicked);
            }

            m_Btn[0].onClick.AddListener(() => OperationClicked((int)Operater.Close));

            eventDatas = new List<GameEvent>();
            speedUpCost = new List<PropData>();
        }

        m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Title_WuKu", m_TitleImg);



        
		// Passing -1 clears eventDatas and rebuilds every slot.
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
    { }
    
    /// <summary>
    /// With -1, every slot is rebuilt; with a real ID, only slots whose m_EventID matches are
    /// refreshed.
    /// </summary>
    public void InitEvent(int eventID)
    {
        if (eventID == -1)
        {
            eventDatas.Clear();
        }
        for (int i = 0; i < m_EventID.Count; i++)
        {
            if (eventID == -1 || eventID == (int)m_EventID[i])
            {
                GameEvent temp = player.gameEvents.Find(o => o.eventID == (int)m_EventID[i]);
                // An event the player has no record of gets a placeholder GameEvent with
                // TimeCost(0), so its item can still be shown.
                if (temp == null)
                {
                    temp = new GameEvent((int)m_EventID[i], 0);
                    temp.TimeCost(0);
                }
                if (temp.propCost != null)
                {
                    for (int j = 0; j < temp.propCost.Count; j++)
                    {
                        // lastNumber is set to the player's current stock so the item and the cost
                        // checks can compare it against propAmount.
                        temp.propCost[j].lastNumber = player.PropAmount(temp.propCost[j].propID);
                    }
                }
                // An existing slot is replaced in place, and a missing slot is appended.
                if (eventDatas.Count > i)
                {
                    eventDatas[i] = temp;
                }
                else
                {
                    eventDatas.Add(temp);
                }
                if (m_PhysicalList.Count > i)
                {
                    m_PhysicalList[i].Init(eventDatas[i]);
                }
            }    
            
               
        }
    }

    /// <summary>
    /// Refreshes the stock count of every cost prop and pushes each new count to the matching item,
    /// without rebuilding the events.
    /// </summary>
    public void PhysicalUpdate()
    {
        for (int i = 0; i < eventDatas.Count; i++)
        {
            if (eventDatas[i].propCost != null)
            {
                for (int j = 0; j < eventDatas[i].propCost.Count; j++)
                {
                    PropData costData = eventDatas[i].propCost[j];
                    costData.lastNumber = player.PropAmount(costData.propID);
                    if (m_PhysicalList.Count > i)
                    {
                        m_PhysicalList[i].PhysicalUpdate(costData.propID, costData.lastNumber);
                    }
                }
            }
        }
    }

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
                {
                    for (int i = 0; i < speedUpCost.Count; i++)
                    {					
                        // If any speed-up cost exceeds the stock read when the tip opened, a
                        // shortage message is shown and no request is sent.
                        if (speedUpCost[i].lastNumber < speedUpCost[i].propAmount)
                        {
                            BoardCast.Instance.ShortOfResource(speedUpCost[i].propID);
                            return;
                        }
                    }

                    // The end request carries 1 here and 0 for the item's End button, which tells
                    // the two paths apart.
                    UILogic.Instance.Request_PhysicalEventEnd((int)m_EventID[selectEventIndex], 1,
                            new CallbackWithArray(PhysicalEventEnd));
                }

                break;
            case Operater.Event:
            case Operater.Cancel:
                break;
        }
       
    }

    public void EventOperaterClicked(System.Collections.ArrayList parameters)
    {
        Controller.Instance.sound.PlayClickSound();
        int eventIndex = (int)parameters[0];
        int operater = (int)parameters[1];

        selectEventIndex = eventIndex;

        // A clicked index beyond the loaded events is ignored.
        if (eventDatas.Count <= eventIndex)
            return;
        
        Item_PhysicalEvent.Operater opera = (Item_PhysicalEvent.Operater)operater;
        switch (opera)
        {
            case Item_PhysicalEvent.Operater.Start:
                foreach (PropData costData in eventDatas[eventIndex].propCost)
                {
                    // A start needs every cost prop covered. For example, a cost of 5 with a stock
                    // of 3 stops the start at that prop.
                    if (costData.lastNumber < costData.propAmount)
                    {
                        BoardCast.Instance.ShortOfResource(costData.propID);
                        return;
                    }
                }
                UILogic.Instance.Request_PhysicalEventStart((int)m_EventID[eventIndex], new CallbackWithArray(PhysicalEventStart));
                break;
            case Item_PhysicalEvent.Operater.Increase:
                {
                    // The third parameter, present for Increase, is the amount passed to
                    // Game.Data.SpeedUpCost to build the single speed-up cost shown in the tip.
                    int needMoney = (int)parameters[2];

                    speedUpCost.Clear();

                    PropData prop = Game.Data.SpeedUpCost(needMoney);
                    prop.lastNumber = player.PropAmount(prop.propID);
                    speedUpCost.Add(prop);

                    // The tip is parented to the current panel's transform, and its close callback
                    // feeds back into OperationClicked.
                    var item = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_SpeedUp", 1, Controller.Instance.ui.CurrentPanel().gameObject.transform, ResourceType.UI);
                    item.GetComponent<Tip_SpeedUp>().Init(speedUpCost, (int)m_EventID[eventIndex]);
                    item.GetComponent<Tip_SpeedUp>().removeCB = new CallbackWithInt(OperationClicked);
                    
                }
                break;
            case Item_PhysicalEvent.Operater.End:
                UILogic.Instance.Request_PhysicalEventEnd((int)m_EventID[eventIndex], 0,
                new CallbackWithArray(PhysicalEventEnd));
                break;
        }
    }

    public void PhysicalEventStart(System.Collections.ArrayList parameters)
    {
        // A first element of 0 is the only status that triggers a refresh; any other status leaves
        // the panel unchanged.
        if ((int)parameters[0] == 0)
        {
            int eventID = (int)parameters[1];

            if (eventDatas.FindIndex(o => o.eventID == eventID) != -1)
            {
                InitEvent(eventID);
            }
        }
    }

    public void PhysicalEventEnd(System.Collections.ArrayList parameters)
    {
        // The reply holds a status, the event ID, a random event ID, its reward list, and a flag
        // for showing the player's last reward, in that order.
        if ((int)parameters[0] == 0)
        {
            int eventID = (int)parameters[1];

            int eventIndex = eventDatas.FindIndex(o => o.eventID == eventID);

            if (eventIndex != -1)
            {
                InitEvent(eventID);
            }

            if ((bool)parameters[4])
            {
                // The reward tip is anchored on the first button of the item for this event.
                Transform parent = m_PhysicalList[eventIndex].mBtn[0].transform;

                var obj = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1f, parent, ResourceType.UI);
                obj.GetComponent<Tip_PropReward>().Init(player.LastReward());
            }

            randomReward = null;
            int randomID = (int)parameters[2];
            // A random event ID of 0 means there is no extra event; otherwise its reward list, if
            // present, is shown in a Tip_Event on the current panel.
            if (randomID != 0)
            {
                randomReward = (List<PropData>)parameters[3];
                if (randomReward != null)
                {
                    var obj = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_Event", 1, (Controller.Instance.ui.CurrentPanel()).gameObject.transform, ResourceType.UI);
                    obj.GetComponent<Tip_Event>().Init(randomID, randomReward, true);
                }
            }
         
		        
		}
    }
}
