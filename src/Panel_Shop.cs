/*
 * Runs the shop panel: tabs select a shop type, the item list shows that type's events, and
 * clicking an item starts a purchase. An item paid with props opens a cost tip that returns into
 * OperationClicked, whose Confirm checks stock and calls Request_ShopBuy, with the result in
 * ShopBuy. An item with a charge config opens a tip that returns into ChargeClicked. That path
 * then goes either to Panel_Payment and a server order (Pay, OrderInfo) or to the SDK order, whose
 * result arrives in PayResult. chargeConfig, buyCost, typeDatas, selectIndex and waitPanel carry
 * state between these steps, so they depend on the preceding call in the chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Shop : Panel
{

    #region const data
    public Image m_TitleImg;
    public Text[] m_Text;
    public Button[] m_Btn;
    public Item_ButtonList m_ButtonList;
    public Item_PageList m_PageList;
    public Item_PropList m_PropList;
    /// <summary>
    /// The events shown in m_PropList, in the same order; item indices from the list index this
    /// list directly.
    /// </summary>
    private List<GameEvent> typeDatas;
    private GameEvent myData;

    public ShopType selectShopType;
    public int selectIndex;
    /// <summary>
    /// Costs of the pending purchase, filled by PropClicked and checked by the Confirm branch.
    /// </summary>
    private List<PropData> buyCost;
    /// <summary>
    /// Set in PropClicked and read later by ChargeClicked and Pay, so those steps price the item
    /// clicked most recently.
    /// </summary>
    private ChargeConfig chargeConfig;
    /// <summary>
    /// The waiting panel opened by Pay; OrderInfo, PaySuccess and PayResult close it.
    /// </summary>
    private GameObject waitPanel;
    #endregion

    private enum Operater
    {
        Close = 10,
        Confirm = 11,
        Cancel = 12,
    }

    /// <summary>
    /// The SDK order callback is set on every open and cleared in RemovePanel, so payment results
    /// reach only an open shop. Selecting item 0 in both lists makes each open start on the first
    /// tab and first page.
    /// </summary>
    public override void InitPanel()
    {
        base.InitPanel();
        Main.Instance.SDK.orderResultCallback = PayResult;

        if (!inited)
        {
            inited = true;
            this.m_Btn[0].onClick.AddListener(() => { this.OperationClicked((int)Operater.Close); });

            this.m_ButtonList.itemIntCB = new CallbackWithInt(ButtonClicked);
            this.m_ButtonList.Init();
            this.m_PageList.itemIntCB = new CallbackWithInt(PageClicked);
            this.m_PageList.Init();
            this.m_PropList.itemIntCB = new CallbackWithInt(PropClicked);
            this.typeDatas = new List<GameEvent>();
            buyCost = new List<PropData>();
        }

        this.m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Title_ShangCheng", this.m_TitleImg);
        m_PageList.SetShopActive((int)ShopType.VipShop, Main.Instance.openCharge);
        m_ButtonList.UpdateStateOn(true);
        m_ButtonList.ItemClicked(0);
        m_PageList.ItemClicked(0);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
    }

    public override void RemovePanel()
    {
        Main.Instance.SDK.orderResultCallback = null;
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

    /// <summary>
    /// The Panel_Shop entry does nothing because the shop is already shown. Opening Panel_Sign
    /// registers RemovePanelCallback so the shop reacts when that panel closes.
    /// </summary>
    public void ButtonClicked(int index)
    {
        Controller.Instance.sound.PlayClickSound();
        PanelID panel = m_ButtonList.mData[index];
        switch (panel)
        {
            case PanelID.Panel_Shop:
                break;
            case PanelID.Panel_Sign:
                Controller.Instance.ui.CreatePanel(panel).GetComponent<Panel>().removeCB = new CallbackWithArray(RemovePanelCallback);
                break;
        }
    }

    /// <summary>
    /// parameters[0] is the PanelID the closing panel asks for. Panel_Shop reselects the shop
    /// button, Panel_Sign opens a new sign panel with the same callback, and Panel_Main closes the
    /// shop as well.
    /// </summary>
    public void RemovePanelCallback(ArrayList parameters)
    {
        PanelID pID = (PanelID)parameters[0];
        switch (pID)
        {
            case PanelID.Panel_Shop:
                m_ButtonList.ItemClicked(0);
                break;
            case PanelID.Panel_Sign:
                Controller.Instance.ui.CreatePanel(pID).GetComponent<Panel>().removeCB = new CallbackWithArray(RemovePanelCallback);
                break;
            case PanelID.Panel_Main:
                RemovePanel();
                break;
        }
    }

    public void OperationClicked(int index)
    {
        switch ((Operater)index)
        {
            case Operater.Close:
                Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
                RemovePanel();
                break;
            // Any cost where the player holds less than the needed amount stops the purchase and
            // shows a shortage message for that prop. Charge items set both amounts to the price,
            // so they always pass.
            case Operater.Confirm:
                for (int i = 0; i < buyCost.Count; i++)
                {
                    if (buyCost[i].lastNumber < buyCost[i].propAmount)
                    {
                        BoardCast.Instance.ShortOfResource(buyCost[i].propID);
                        return;
                    }
                }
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

    /// <summary>
    /// typeDatas is replaced by a new list from FindAll, matching config.type2 to the shop type. A
    /// type not handled below leaves it empty after Clear.
    /// </summary>
    public void InitShopList(int type)
    {
        typeDatas.Clear();
        switch ((ShopType)type)
        {
            case ShopType.DiamondShop:
                typeDatas = player.shopEvents.FindAll(o => o.config.type2 == (int)ShopType.DiamondShop);
                break;
            case ShopType.GiftShop:
                typeDatas = player.shopEvents.FindAll(o => o.config.type2 == (int)ShopType.GiftShop);
                break;
            case ShopType.VipShop:
                typeDatas = player.shopEvents.FindAll(o => o.config.type2 == (int)ShopType.VipShop);
                break;
        }
        typeDatas.Sort();
        List<GameEvent> dailyPaidGift;
        // Only in the gift shop: finished events with connectID 1002 or 1003 are hidden, and so
        // are events 901 and 902 once their rewardAmount is 0.
        if (type == (int)ShopType.GiftShop)
        {
            List<GameEvent> upgrade = typeDatas.FindAll(o => (o.config.connectID == 1002 || o.config.connectID == 1003));
            for (int i = 0; i < upgrade.Count; i++)
            {
                if (upgrade[i].finishFlag)
                {
                    typeDatas.Remove(upgrade[i]);
                }
            }
            dailyPaidGift = typeDatas.FindAll(o => (o.config.eventID == 901 || o.config.eventID == 902));
            for (int i = 0; i < dailyPaidGift.Count; i++)
            {
                if (dailyPaidGift[i].rewardAmount == 0)
                {
                    typeDatas.Remove(dailyPaidGift[i]);
                }
            }
        }

        // Copies into List<object> because m_PropList.Init takes untyped items.
        List<object> data = new List<object>();
        for (int i = 0; i < typeDatas.Count; i++)
        {
            data.Add(typeDatas[i]);
        }
        m_PropList.Init(data);
    }

    /// <summary>
    /// selectIndex is set before any check, so ShopBuy uses it even when the click stops early.
    /// Events 903 and 904 do nothing when currentAmount is 0. Events 901 and 902 do nothing if they
    /// started today. Other events with more than one allowed use show a message once currentAmount
    /// is used up.
    /// </summary>
    public void PropClicked(int index)
    {
        selectIndex = index;
        if (typeDatas.Count > index)
        {
            myData = typeDatas[index];
            if (myData.eventID == 903 || myData.eventID == 904)
            {
                if (myData.currentAmount == 0)
                {
                    return;
                }
            }
            else if (myData.eventID == 901 || myData.eventID == 902)
            {
                if (myData.startTicker != 0)
                {
                    if (myData.startTime.Date == Tools.Now().Date)
                    {
                        return;
                    }
                }
            }
            else if (myData.maxAmount > 1 && myData.currentAmount <= 0)
            {
                BoardCast.Instance.BoardMessage("CiShuYiYongWan", BoardType.Self);
                return;
            }
            buyCost.Clear();
            // Paid with props: the cost list records the player's current stock in lastNumber for
            // the Confirm check, and the tip's close value goes to OperationClicked.
            if (myData.propCost.Count > 0)
            {
                for (int i = 0; i < myData.propCost.Count; i++)
                {
                    PropData temp = new PropData();
                    temp.propID = myData.propCost[i].propID;
                    temp.propAmount = myData.propCost[i].propAmount;
                    temp.lastNumber = player.PropAmount(temp.propID);
                    buyCost.Add(temp);
                }
                Tip_SpeedUp csTip = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_SpeedUp", 1f, Controller.Instance.ui.CurrentPanel().gameObject.transform, ResourceType.UI).GetComponent<Tip_SpeedUp>();
                csTip.Init(buyCost, typeDatas[index].eventID, 1);
                csTip.removeCB = new CallbackWithInt(OperationClicked);
            }
            else
            {
                // Paid with money: propID -1 marks a price entry, and the tip's close value goes
                // to ChargeClicked instead.
                chargeConfig = Game.Data.GetChargeConfigByEventID(myData.eventID);
                if (chargeConfig != null)
                {
                    buyCost.Clear();
                    PropData temp = new PropData();
                    temp.propID = -1;
                    temp.propAmount = chargeConfig.price;
                    temp.lastNumber = chargeConfig.price;
                    buyCost.Add(temp);
                    Tip_SpeedUp csTip = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_SpeedUp", 1f, Controller.Instance.ui.CurrentPanel().gameObject.transform, ResourceType.UI).GetComponent<Tip_SpeedUp>();
                    csTip.Init(buyCost, typeDatas[index].eventID, 1);
                    csTip.removeCB = new CallbackWithInt(this.ChargeClicked);
                }
                else
                {
                    // Free items buy at once. An item that has a prerequisite is bought only while
                    // rewardAmount is above 0.
                    if (myData.connectID == 0) //如果没有前置
                    {
                        OperationClicked((int)Operater.Confirm);
                    }
                    else
                    {
                        if (myData.rewardAmount > 0)
                        {
                            OperationClicked((int)Operater.Confirm);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles only GenerError.OK; other results are ignored. parameters[1] is the shop event ID,
    /// whose entry is reloaded from player.shopEvents and redrawn. parameters[2] decides whether a
    /// reward tip appears over the selected item.
    /// </summary>
    public void ShopBuy(ArrayList parameters)
    {
        GenerError result = (GenerError)parameters[0];
        switch (result)
        {
            case GenerError.OK:
                int shopID = (int)parameters[1];
                int index = typeDatas.FindIndex(o => o.eventID == shopID);
                if (index != -1)
                {
                    typeDatas[index] = player.shopEvents.Find(o => o.eventID == shopID);
                    m_PropList.ItemUpdate(index, typeDatas[index]);
                }
                if ((bool)parameters[2])
                {
                    Transform tran = m_PropList.csList[selectIndex].transform;
                    Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1f, tran, ResourceType.UI).GetComponent<Tip_PropReward>().Init(player.LastReward());
                }
                break;
        }
    }

    /// <summary>
    /// Confirm either opens Panel_Payment with the price, which reports back through SelectResult,
    /// or sends the order straight to the SDK with the charge config ID as a string. The SDK result
    /// comes back through PayResult.
    /// </summary>
    public void ChargeClicked(int index)
    {
        switch ((Operater)index)
        {
            case Operater.Close:
                break;
            case Operater.Confirm:
                if (Main.Version.OtherPayAvailable())
                {
                    Panel_Payment panel = Controller.Instance.ui.CreatePanel(PanelID.Panel_Payment).GetComponent<Panel_Payment>();
                    panel.ReloadData(chargeConfig.price);
                    panel.removeCB = new CallbackWithArray(SelectResult);
                }
                else
                {
                    Main.Instance.SDK.RequestOrder(0, chargeConfig.ID.ToString(), "");
                }
                break;
            case Operater.Cancel:
                break;
        }
    }

    /// <summary>
    /// -1 means the payment panel closed without a choice; any other value is taken as an
    /// SDKPayType.
    /// </summary>
    public void SelectResult(ArrayList parameters)
    {
        int result = (int)parameters[0];
        if (result != -1)
        {
            SDKPayType payType = (SDKPayType)result;
            Pay(payType);
        }
    }

    /// <summary>
    /// Pay type 0 sends 6 and any other type sends 7 as the first argument of the order request.
    /// The wait panel stays open until OrderInfo reports a failure or PaySuccess or PayResult
    /// closes it.
    /// </summary>
    public void Pay(SDKPayType payType)
    {
        UILogic.Instance.Request_GoodsOrderInfo(payType == 0 ? 6 : 7, chargeConfig.ID, OrderInfo);
        waitPanel = Controller.Instance.ui.CreatePanel(PanelID.Panel_Wait);
        string tip = Game.Language.ConvertText("ZhiFuZhongQingDengDai");
        waitPanel.GetComponent<Panel_Wait>().ReloadData(tip);
    }

    /// <summary>
    /// A nonzero first parameter counts as failure: the wait panel closes and a failure dialog
    /// opens. On success nothing happens here, and the wait panel stays open.
    /// </summary>
    public void OrderInfo(ArrayList parameters)
    {
        Debug.Log("OrderInfo: " + (GenerError)parameters[0]);
        if ((int)parameters[0] != 0)
        {
            waitPanel.GetComponent<Panel>().RemovePanel();
            GameObject go = Controller.Instance.ui.CreatePanel(PanelID.Panel_Confirm);
            string tip = Game.Language.ConvertText("ZhiFuShiBai");
            go.GetComponent<Panel_Confirm>().ReloadData(tip);
        }
    }

    /// <summary>
    /// The wait panel is closed only if one exists, because an SDK purchase never opens one. The
    /// confirmation shows the bought item together with player.LastReward().
    /// </summary>
    public void PaySuccess(int shopID)
    {
        if (waitPanel != null)
        {
            waitPanel.GetComponent<Panel>().RemovePanel();
        }
        Controller.Instance.ui.CreatePanel(PanelID.Panel_Confirm).GetComponent<Panel_Confirm>().ShopBuy(shopID, player.LastReward());
    }

    /// <summary>
    /// "Success" is ignored here. "Failed" closes any wait panel and shows the failure dialog; any
    /// other string is ignored.
    /// </summary>
    public void PayResult(string result)
    {
        switch (result)
        {
            case "Success":
                break;
            case "Failed":
                if (waitPanel != null)
                {
                    waitPanel.GetComponent<Panel>().RemovePanel();
                }
                GameObject go = Controller.Instance.ui.CreatePanel(PanelID.Panel_Confirm);
                string tip = Game.Language.ConvertText("ZhiFuShiBai");
                go.GetComponent<Panel_Confirm>().ReloadData(tip);
                break;
            default: break;
        }
    }
}
