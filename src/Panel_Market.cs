/*
 * Runs the market panel: a page list picks a shop type, and the matching player.shopEvents are
 * filtered, sorted and shown in m_PropList. Clicking an entry copies its costs, with the amounts
 * held at that moment, into buyCost and opens a Tip_SpeedUp. That tip reports back through
 * OperationClicked with an Operater code. Confirm checks the copied amounts before asking the
 * server to buy. ShopBuy then swaps the bought entry for fresh player data and may show a reward
 * popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Panel_Market : Panel
{
    /// <summary>
    /// Integer codes received through int callbacks: Close from m_Btn[0], and the remaining codes
    /// from the speed-up tip's removeCB.
    /// </summary>
    private enum Operater : int
    {
        Close = 10,
        Confirm = 11,
        Cancel = 12,
    }

    public Image m_TitleImg;
    public Text[] m_Text;
    public Button[] m_Btn;

    public Item_ButtonList m_ButtonList;
    public Item_PageList m_PageList;
    public Item_PropList m_PropList;

    private List<GameEvent> typeDatas;
    public ShopType selectShopType;
    public int selectIndex;

    private List<PropData> buyCost;
    private GameEvent myData;

    public override void InitPanel()
    {
        base.InitPanel();
        if (!inited)
        {
            inited = true;
            m_Btn[0].onClick.AddListener(delegate ()
            {
                OperationClicked((int)Operater.Close);
            });
            m_ButtonList.itemIntCB = ButtonClicked;
            m_ButtonList.Init();
            m_PageList.itemIntCB = PageClicked;
            m_PageList.Init();
            m_PropList.itemIntCB = PropClicked;
            typeDatas = new List<GameEvent>();
            buyCost = new List<PropData>();
        }
        m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Title_ShiChang", m_TitleImg);
        m_ButtonList.UpdateStateOn(true);
        // Every init selects the first button and the first page entry.
        m_ButtonList.ItemClicked(0);
        m_PageList.ItemClicked(0);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
    }
    public override void RemovePanel()
    {
        m_ButtonList.UpdateStateOn(false);
        base.RemovePanel();
    }
    public override void HidePanel()
    {
        base.HidePanel();
    }
    public override void OnTimeUpdate(float deltaTime)
    {

    }
    // 交换大厅按钮
    public void ButtonClicked(int index)
    {
        PanelID panelID = m_ButtonList.mData[index];
        switch (panelID)
        {
            case PanelID.Panel_TradePropShop:
                break;
            case PanelID.Panel_TradeFriendShop:
                break;
        }
    }
    // 操作按钮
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
                // The check uses the amounts copied when the entry was clicked. The first cost the
                // player cannot cover, such as 100 needed with 80 held, is broadcast as a shortage
                // and no request is sent.
                for (int i = 0; i < buyCost.Count; i++)
                {
                    if (buyCost[i].lastNumber < buyCost[i].propAmount)
                    {
                        BoardCast.Instance.ShortOfResource(buyCost[i].propID);
                        return;
                    }
                }
                // selectIndex comes from the last PropClicked.
                UILogic.Instance.Request_ShopBuy(typeDatas[selectIndex].eventID, ShopBuy);
                break;
            case Operater.Cancel:

                break;
        }
    }
    public void PageClicked(int index)
    {
        Controller.Instance.sound.PlayClickSound();
        selectShopType = m_PageList.mShopData[index];

        InitShopList((int)selectShopType);
    }
    public void InitShopList(int type)
    {
        // FindAll swaps in a new list. A shop type with no case here leaves the cleared, empty
        // list.
        typeDatas.Clear();
        switch ((ShopType)type)
        {
            case ShopType.DiamondBuy: typeDatas = player.shopEvents.FindAll(p => p.config.type2 == (int)EventType2.Recharge); break;
            case ShopType.GoldShop: typeDatas = player.shopEvents.FindAll(p => p.config.type2 == (int)EventType2.Gold); break;
            case ShopType.FodderShop: typeDatas = player.shopEvents.FindAll(p => p.config.type2 == (int)EventType2.Food); break;
        }
        // Ordering comes from GameEvent's default comparison.
        typeDatas.Sort(); // 频次两端排序
        // Entries are copied into a List<object> because m_PropList.Init takes untyped data.
        var data = new List<object>();
        for (int i = 0; i < typeDatas.Count; i++)
        {
            data.Add(typeDatas[i]);
        }
        m_PropList.Init(data);
    }
    public void PropClicked(int index)
    {
        // Set before any check, so a later ShopBuy anchors its popup on the most recently clicked
        // item.
        selectIndex = index;
        if (typeDatas.Count > index)
        {
            myData = typeDatas[index];
            // A limited event, with maxAmount above 1, whose uses have run out shows a notice and
            // opens no tip.
            if (myData.maxAmount > 1 && myData.currentAmount <= 0)
            {
                BoardCast.Instance.BoardMessage("CiShuYiYongWan", BoardType.Self);
                return;
            }
            // buyCost is rebuilt from new PropData copies, so the event's own cost entries are
            // never changed.
            buyCost.Clear();
            // An entry with no cost opens no tip, so it cannot be bought from here.
            if (myData.propCost.Count > 0)
            {
                for (int i = 0; i < myData.propCost.Count; i++)
                {
                    PropData propData = new PropData();
                    propData.propID = myData.propCost[i].propID;
                    propData.propAmount = myData.propCost[i].propAmount;
                    propData.lastNumber = player.PropAmount(propData.propID); // 交易前的拥有数量
                    buyCost.Add(propData);
                }
                // The tip is parented to the panel that is current now, and its removeCB routes
                // the chosen operation back into OperationClicked.
                Tip_SpeedUp m_SpeedUpTip = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_SpeedUp", 1f, Controller.Instance.ui.CurrentPanel().gameObject.transform, ResourceType.UI).GetComponent<Tip_SpeedUp>();
                m_SpeedUpTip.Init(buyCost, typeDatas[index].eventID, 1);
                m_SpeedUpTip.removeCB = OperationClicked;
            }
        }
    }
    public void ShopBuy(ArrayList parameters) // 返回
    {
        // parameters[0] is the result code, [1] the shop event ID and [2] whether to show the
        // reward popup. Any non-OK result returns before the popup.
        switch ((GenerError)(int)parameters[0])
        {
            case GenerError.OK:
                int shopID = (int)parameters[1];
                int index = typeDatas.FindIndex(p => p.eventID == shopID);
                if (index != -1)
                {
                    // The list entry is replaced with the refreshed event from player.shopEvents,
                    // and its item is redrawn in place.
                    typeDatas[index] = player.shopEvents.Find(p => p.eventID == shopID);
                    m_PropList.ItemUpdate(index, typeDatas[index]);
                }
                break;
            default: return;
        }
        if ((bool)parameters[2])
        {
            Transform father = m_PropList.csList[selectIndex].transform;
            Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1f, father, ResourceType.UI).GetComponent<Tip_PropReward>().Init(player.LastReward());
        }
    }

}
