/*
 * Shows the player's heroes as a list, opens a detail page for one of them, and handles unlocking
 * and treating heroes. InitPanel wires the child list, tab buttons and pages to callbacks once,
 * then rebuilds the treatment cost and the hero list on each opening. Clicks from the list, pages
 * and tips all go through OperationClicked as Operater codes, acting on selectHeroIndex, which
 * indexes the sorted heroDatas list. Server replies return through HeroUnlock and HeroTreate,
 * which replace the changed entry in heroDatas and refresh the list item at the same index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Hero : Panel {
    public Image m_TitleImg;

    public Button[] m_Btn;

    public Text[] m_Text;
    public Item_ButtonList m_ButtonList;
    public Item_HeroList m_HeroList;
    public Page_Hero m_PageHero;
    public Page_HeroReward m_PageReward;
    /// <summary>
    /// A position in heroDatas, not a hero ID. It stays valid because the list items are built from
    /// heroDatas in the same order.
    /// </summary>
    public int selectHeroIndex;
    /// <summary>
    /// Every hero shown, in sorted order. The list, the detail page and the request callbacks all
    /// share it.
    /// </summary>
    private List<HeroInfo> heroDatas;

    /// <summary>
    /// Treatment cost per prop after the player's discount. lastNumber holds the current stock, so
    /// the tip can show what is owned against what is needed.
    /// </summary>
    private List<PropData> treateCost;
    private EventConfig treateEvent;

    /// <summary>
    /// Values arrive as plain ints through the child callbacks and are cast back in
    /// OperationClicked.
    /// </summary>
    public enum Operater {
        Hero = 0,
        Unlock = 1,
        Get = 2,
        Treat = 3,
        Close = 10,
        Confirm = 11,
        Cancel = 12,
    }

    public override void InitPanel() {
        base.InitPanel();
        // Listener and callback wiring runs only the first time, so reopening the panel adds no
        // duplicate button listeners.
        if (!inited) {
            inited = true;
            m_Text[0].color = ColorDefine.colorWhiteText;
            m_Text[1].color = ColorDefine.colorWhiteText;
            languageList = new List<string>();
            languageList.Add("战斗力：");
            m_PageHero.removeCB = new CallbackWithInt(OperationClicked);
            m_PageReward.removeCB = new CallbackWithInt(OperationClicked);
            m_ButtonList.itemIntCB = new CallbackWithInt(ButtonClicked);
            m_ButtonList.Init();
            m_HeroList.itemIntCB = new CallbackWithInt(HeroClicked);
            m_HeroList.itemArrCB = new CallbackWithArray(HeroOperaterClicked);
            m_Btn[0].onClick.AddListener(() => { OperationClicked((int)Operater.Close); });

            heroDatas = new List<HeroInfo>();
            treateCost = new List<PropData>();
            treateEvent = Game.Data.GetEventConfig(121);
        }
        treateCost.Clear();
        // Each base cost is reduced by a percentage taken from the player's attributes, then
        // truncated. For example, a base of 200 with 25 gives (int)(200 * 0.75) = 150, and a base
        // of 99 with 10 gives (int)89.1 = 89.
        foreach (int key in treateEvent.propCost.Keys) {
            PropData data = new PropData();
            data.propID = key;
            data.propAmount = (int)(treateEvent.propCost[key] * (1f - player.totalAddAttribute[4001202] / 100f));
            treateCost.Add(data);
        }
        // Stock is read after all costs are built, so each entry carries both the need and the
        // current amount.
        for (int i = 0; i < treateCost.Count; i++) {
            treateCost[i].lastNumber = player.PropAmount(treateCost[i].propID);
        }
        m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Title_WuJiang", m_TitleImg);
        m_ButtonList.UpdateStateOn(true);
        player.HeroAttribute(-1);
        m_Text[1].text = Game.Language.ConvertText("WuJiangZhuangTaiTiShi");
        // Both sub pages start hidden, so the panel always opens on the hero list.
        m_PageHero.gameObject.SetActive(false);
        m_PageReward.gameObject.SetActive(false);
        m_ButtonList.ItemClicked(0);
        InitHeroList();
    }
    public override void ShowPanel() {
        base.ShowPanel();
    }
    public override void RemovePanel() {
        m_ButtonList.UpdateStateOn(false);
        base.RemovePanel();
    }
    public override void HidePanel() {
        base.HidePanel();
    }
    public override void OnTimeUpdate(float deltaTime) {
        m_HeroList.OnTimeUpdate(deltaTime);
    }
    /// <summary>
    /// Gathers heroes in priority order: owned, then those with pieces in stock, then those of the
    /// player's camp, then all others. contain keeps each ID once, so a hero that is owned and also
    /// in the camp list appears only as owned.
    /// </summary>
    public void InitHeroList() {
        heroDatas.Clear();
        List<int> contain = new List<int>();
        //拥有的
        List<int> own = player.HeroList();
        for (int i = 0; i < own.Count; i++) {
            HeroInfo info = player.GetHeroInfo(own[i]);
            contain.Add(own[i]);
            heroDatas.Add(info);
        }
        //碎片
        List<PropData> props = player.PropDataWithType(25);
        // For a hero known only through pieces, the piece count is written into its unlock cost.
        // The Unlock case later compares that count against the required amount.
        for (int i = 0; i < props.Count; i++) {
            HeroConfig config = Game.Data.GetHeroConfigByPiece(props[i].propID);
            if (!contain.Contains(config.ID)) {
                HeroInfo info = player.GetHeroInfo(config.ID);
                info.config.unlockCost.lastNumber = props[i].propAmount;
                contain.Add(info.ID);
                heroDatas.Add(info);
            }
        }
        //阵营
        List<HeroConfig> camps = Game.Data.GetCampHeroList(player.camp);
        for (int i = 0; i < camps.Count; i++) {
            if (!contain.Contains(camps[i].ID)) {
                HeroInfo info = player.GetHeroInfo(camps[i].ID);
                contain.Add(info.ID);
                heroDatas.Add(info);
            }
        }

        List<int> allHeroList = Game.Data.AllHeroList();
        for (int i = 0; i < allHeroList.Count; i++) {
            if (!contain.Contains(allHeroList[i])) {
                HeroInfo info = player.GetHeroInfo(allHeroList[i]);
                contain.Add(info.ID);
                heroDatas.Add(info);
            }
        }

        // Sorting uses HeroInfo's own comparison. items is copied afterwards, so list indices
        // match heroDatas indices.
        heroDatas.Sort();
        List<object> items = new List<object>();
        for (int i = 0; i < heroDatas.Count; i++) {
            items.Add(heroDatas[i]);
        }


        m_HeroList.Init(items);
        HeroAmount();
    }
    /// <summary>
    /// Shows the owned count over the count of heroes whose camp is not -1. For example, 5 owned of
    /// 12 gives "5/12" after the localized label.
    /// </summary>
    public void HeroAmount() {
        List<HeroInfo> own = heroDatas.FindAll((o) => { return o.own; });
        List<HeroInfo> can = heroDatas.FindAll((o) => { return o.camp != -1; });
        m_Text[0].text = Game.Language.ConvertText("YongYouWuJiang") + ": " + own.Count + "/" + can.Count;
    }
    public void HeroClicked(int index) {
        selectHeroIndex = index;
        OperationClicked(0);
    }
    /// <summary>
    /// parameters[0] is the list index, and parameters[1] is the Operater code to run on that hero.
    /// </summary>
    public void HeroOperaterClicked(ArrayList parameters) {
        int index = (int)parameters[0];
        selectHeroIndex = index;
        OperationClicked((int)parameters[1]);
    }

    /// <summary>
    /// Opens the equipment or battle panel from the tab bar and hooks its close callback back here,
    /// so this panel can chain to the next destination. Other tab IDs do nothing.
    /// </summary>
    public void ButtonClicked(int index) {
        Controller.Instance.sound.PlayClickSound();
        PanelID panelID = m_ButtonList.mData[index];
        switch (panelID) {
            case PanelID.Panel_Equip:
                GameObject panel = Controller.Instance.ui.CreatePanel(panelID);
                panel.GetComponent<Panel>().removeCB = new CallbackWithArray(RemovePanelCallback);
                break;
            case PanelID.Panel_Battle:
                panel = Controller.Instance.ui.CreatePanel(panelID);
                panel.GetComponent<Panel>().removeCB = new CallbackWithArray(RemovePanelCallback);
                break;
        }
    }
    /// <summary>
    /// parameters[0] is the panel ID sent by the closing child. The hero tab resets the tab
    /// selection, equipment or battle opens that panel with the same hook, and the main panel
    /// closes this one as well.
    /// </summary>
    public void RemovePanelCallback(ArrayList parameters) {
        PanelID panelID = (PanelID)parameters[0];
        switch (panelID) {
            case PanelID.Panel_Hero:
                m_ButtonList.ItemClicked(0);
                break;
            case PanelID.Panel_Equip:
                GameObject panel = Controller.Instance.ui.CreatePanel(panelID);
                panel.GetComponent<Panel>().removeCB = new CallbackWithArray(RemovePanelCallback);
                break;
            case PanelID.Panel_Battle:
                panel = Controller.Instance.ui.CreatePanel(panelID);
                panel.GetComponent<Panel>().removeCB = new CallbackWithArray(RemovePanelCallback);
                break;
            case PanelID.Panel_Main:
                RemovePanel();
                break;
        }
    }
    public void OperationClicked(int index) {
        var operater = (Operater)index;
        switch (operater) {
            // Hides the list while the detail page shows, so Close knows which layer to step back
            // from.
            case Operater.Hero:
                m_HeroList.gameObject.SetActive(false);
                m_PageHero.Init(heroDatas, selectHeroIndex);
                m_PageHero.gameObject.SetActive(true);
                break;
            case Operater.Unlock:
                Controller.Instance.sound.PlayClickSound();
                HeroInfo info = heroDatas[selectHeroIndex];
                // lastNumber holds the pieces owned and propAmount the pieces needed. With too few
                // pieces, a shortage notice is shown instead of sending the request.
                if (info.config.unlockCost.lastNumber < info.config.unlockCost.propAmount) {
                    BoardCast.Instance.ShortOfResource(1);
                }
                else {
                    UILogic.Instance.Request_PropUnlock(info.ID, HeroUnlock);
                }
                break;
            case Operater.Treat:
                Controller.Instance.sound.PlayClickSound();
                // With a cost, the stock is refreshed and a tip is shown whose callback feeds back
                // into OperationClicked, so its Confirm or Cancel lands in the cases below. With
                // no cost, the treatment is confirmed directly.
                if (treateCost.Count > 0) {
                    for (int i = 0; i < treateCost.Count; i++) {
                        treateCost[i].lastNumber = player.PropAmount(treateCost[i].propID);
                    }
                    Tip_SpeedUp tip = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_SpeedUp", 1f, Controller.Instance.ui.CurrentPanel().gameObject.transform, ResourceType.UI).GetComponent<Tip_SpeedUp>();
                    tip.Init(treateCost, treateEvent.eventID, 0);
                    tip.removeCB = new CallbackWithInt(OperationClicked);
                }
                else
                    OperationClicked((int)Operater.Confirm);
                break;
            case Operater.Close:
                // Close steps back one layer at a time: the reward page first, then the detail
                // page back to the list, and only then the whole panel.
                if (m_PageReward.gameObject.activeSelf) {
                    m_PageReward.gameObject.SetActive(false);
                }
                else {
                    Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
                    if (m_PageHero.gameObject.activeSelf) {
                        m_HeroList.gameObject.SetActive(true);
                        m_PageHero.gameObject.SetActive(false);
                    }
                    else {
                        RemovePanel();
                    }
                }
                break;
            case Operater.Confirm:
                // Checks live stock rather than the cached lastNumber. The first short prop is
                // reported, and the request is not sent.
                for (int i = 0; i < treateCost.Count; i++) {
                    if (player.PropAmount(treateCost[i].propID) < treateCost[i].propAmount) {
                        BoardCast.Instance.ShortOfResource(treateCost[i].propID);
                        return;
                    }
                }
                UILogic.Instance.Request_HeroTreate(heroDatas[selectHeroIndex].ID, new CallbackWithArray(HeroTreate));
                break;
            case Operater.Cancel:
                break;
        }
    }

    // hreo解锁
    public void HeroUnlock(ArrayList parameters) {
        // parameters[0] is the error code, [1] the hero ID and [2] whether to show a reward tip.
        // Nothing happens on an error.
        GenerError generError = (GenerError)parameters[0];
        if (generError == GenerError.None) {
            int heroID = (int)parameters[1];
            int tIndex = heroDatas.FindIndex((o) => { return o.ID == heroID; });
            // The treatment cost is rebuilt the same way as in InitPanel, so costs and stock
            // reflect the state after unlocking.
            treateCost.Clear();
            foreach (int key in treateEvent.propCost.Keys) {
                PropData data = new PropData();
                data.propID = key;
                data.propAmount = (int)(treateEvent.propCost[key] * (1f - player.totalAddAttribute[4001202] / 100f));
                treateCost.Add(data);
            }
            for (int i = 0; i < treateCost.Count; i++) {
                treateCost[i].lastNumber = player.PropAmount(treateCost[i].propID);
            }
            // The hero's stats are recalculated and its fresh info replaces the entry at the same
            // index, so the list item and selectHeroIndex stay aligned.
            if (tIndex != -1) {
                player.HeroAttribute(heroID);
                HeroInfo info = player.GetHeroInfo(heroID);
                heroDatas[tIndex] = info;
                m_HeroList.ItemUpdate(tIndex, info);
                if ((bool)parameters[2]) {
                    Transform par = (m_HeroList.csList[tIndex] as Item_Hero).mImage[5].transform;
                    Tip_PropReward tip = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1f, par, ResourceType.UI).GetComponent<Tip_PropReward>();
                    tip.Init(player.LastReward());
                }
            }
            HeroAmount();
            // The reward page opens even if the hero was not found in heroDatas.
            m_PageReward.gameObject.SetActive(true);
            m_PageReward.Init(heroID);
        }
    }
    // hero治疗
    public void HeroTreate(ArrayList parameters) {
        // Uses the same parameter layout as HeroUnlock. On success, only the treated hero's entry
        // and list item are refreshed.
        GenerError generError = (GenerError)parameters[0];
        if (generError == GenerError.None) {
            int heroID = (int)parameters[1];
            int tIndex = heroDatas.FindIndex((o) => { return o.ID == heroID; });
            if (tIndex != -1) {
                heroDatas[tIndex] = player.GetHeroInfo(heroID);
                m_HeroList.ItemUpdate(tIndex, heroDatas[tIndex]);
            }
        }
    }
}
