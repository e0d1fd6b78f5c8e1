/*
 * Collection screen where the player browses props by type and unlocks, upgrades, resets or
 * recycles them. InitPanel builds propDatas, one PropInfo per prop of every page type after the
 * first, recording ownership, artifact level and the cost of the next step with the player's
 * current stock. Selecting a tab filters and sorts these into typeDatas, which feeds m_PropList,
 * and PropClicked redraws the detail area and rebinds the two action buttons for the selected row.
 * Reset and destroy first show a Tip_SpeedUp cost tip whose result comes back to OperationClicked,
 * with isReset and isDestroy remembering which action is pending. Server replies patch the
 * matching typeDatas entry and redraw its row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Panel_Collection : Panel
{
    /// <summary>
    /// Ints routed into OperationClicked by the buttons and by Tip_SpeedUp's removeCB; Confirm
    /// carries out a pending reset or destroy, and values without a case do nothing.
    /// </summary>
    public enum Operater
    {
        Unlock = 1,
        Upgrade = 2,
        Reset = 3,
        Destroy = 4,
        Close = 10,
        Confirm = 11,
        Cancel = 12,
    }

    public Image m_TitleImg;
    public Text[] m_Text;
    public Image[] m_Img;
    public Button[] m_Btn;
    public Slider m_Slider;
    public Item_Prop m_Prop;
    public Item_ButtonList m_ButtonList;
    public Item_PageList m_PageList;
    public Item_PropList m_PropList;
    public Transform m_PropInfo;

    /// <summary>
    /// Prop type of the current tab; ArtifactPowerUpdate checks it to decide whether to redraw.
    /// </summary>
    public PropType selectPropType;
    /// <summary>
    /// Index into typeDatas, the filtered list, not into propDatas; every operation reads the
    /// selected prop through it.
    /// </summary>
    public int selectIndex;

    /// <summary>
    /// All props of all listed types; built by InitPropList() and never shown directly.
    /// </summary>
    private List<PropInfo> propDatas;
    /// <summary>
    /// Filtered and sorted view of propDatas that m_PropList shows; row indices and selectIndex
    /// refer to this list.
    /// </summary>
    private List<PropInfo> typeDatas;

    /// <summary>
    /// The reset cost list is built once from this event config; lastNumber in each entry is
    /// refreshed on each Reset click.
    /// </summary>
    private EventConfig resetEvent;
    private List<PropData> resetCost;
    /// <summary>
    /// Set when a reset is started and read by Confirm, which clears it again with isDestroy.
    /// </summary>
    private bool isReset;

    private EventConfig destroyEvent;
    private List<PropData> destroyCost;
    private bool isDestroy;

    public override void InitPanel()
    {
        base.InitPanel();

        if (inited == false)
        {
            inited = true;

            // The slider only displays progress toward a cost and cannot be dragged.
            m_Slider.interactable = false;

            for (int i = 0; i < m_Text.Length; i++)
            {
                m_Text[i].color = ColorDefine.colorWhiteText;
            }
            // m_Text[4] and m_Text[5] hold the labels set alongside m_Btn[0] and m_Btn[1], and get
            // a different colour from the rest.
            m_Text[4].color = ColorDefine.colorGrayText;
            m_Text[5].color = ColorDefine.colorGrayText;

            languageList = new List<string>();
            languageList.Add("商店");

            m_ButtonList.itemIntCB = ButtonClicked;
            m_ButtonList.Init();

            m_PropList.itemIntCB = PropClicked;

            m_PageList.itemIntCB = PageClicked;
            m_PageList.Init();

            m_Btn[2].onClick.AddListener(() => {
                OperationClicked((int)Operater.Close);
            });

            propDatas = new List<PropInfo>();
            typeDatas = new List<PropInfo>();

            // Event config 125 supplies the items and amounts shown in the reset tip; each key and
            // amount of propCost becomes one PropData.
            resetEvent = Game.Data.GetEventConfig(125);
            resetCost = new List<PropData>();
            foreach (int propID in resetEvent.propCost.Keys)
            {
                PropData record = new PropData();
                record.propID = propID;
                record.propAmount = resetEvent.propCost[propID];
                resetCost.Add(record);
            }

            // Event config 126 supplies the destroy cost in the same way.
            destroyEvent = Game.Data.GetEventConfig(126);
            destroyCost = new List<PropData>();
            foreach (int propID in destroyEvent.propCost.Keys)
            {
                PropData record = new PropData();
                record.propID = propID;
                record.propAmount = destroyEvent.propCost[propID];
                destroyCost.Add(record);
            }
        }

        m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Title_ShouCang", m_TitleImg);
        m_Img[0].sprite = Game.Resource.LoadSprite(SpriteType.Text, "Label_YiShouJi", m_Img[0]);
        m_Img[1].sprite = Game.Resource.LoadSprite(SpriteType.Text, "Label_YiManJi", m_Img[1]);

        m_ButtonList.UpdateStateOn(true);
        m_PageList.UpdateStateOn(true);

        // Clearing both flags on each open means no reset or destroy left pending from an earlier
        // visit can be confirmed.
        isReset = false;
        isDestroy = false;

        // Subscription paired with the removal in RemovePanel; without that removal the player
        // would keep calling this panel after it closed.
        player.OnPropUpdate += ArtifactPowerUpdate;
        // propDatas must be filled before the first tab is selected, because that selection
        // filters it into typeDatas.
        InitPropList();
        m_ButtonList.ItemClicked(0);
        // Selecting the first tab lets PageClicked, wired to m_PageList above, build typeDatas and
        // select its first row.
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
        player.OnPropUpdate -= ArtifactPowerUpdate;

        base.RemovePanel();
    }

    public override void HidePanel()
    {
        base.HidePanel();
    }

    public override void OnTimeUpdate(float deltaTime)
    {
    }

    public void InitPropList()
    {
        propDatas.Clear();

        // The loop starts at 1, so the first page entry contributes no props of its own;
        // InitPropList(int) treats type 0 as every entry instead.
        for (int i = 1; i < m_PageList.mData.Count; i++)
        {
            List<PropConfig> config = Game.Data.GetPropConfigs((int)m_PageList.mData[i]);

            for (int j = 0; j < config.Count; j++)
            {
                PropInfo page = config[j].ConfigToInfo();
                page.propType = config[j].type;
                // Each entry starts unowned; the switch below marks ownership per type.
                page.own = false;

                PropType type = (PropType)config[j].type;
                switch (type)
                {
                    case PropType.Weapon:
                    {
                        if (player.weapons.ContainsKey(config[j].ID))
                        {
                            page.own = true;
                        }
                        break;
                    }
                    case PropType.Artifact:
                    {
                        // Artifacts are owned when their level is not 0; weapons, horses and
                        // hallows are owned when the matching player dictionary has the ID.
                        int level = player.ArtifactLevel(config[j].ID);
                        if (level != 0)
                        {
                            page.own = true;
                            page.level = level;

                            // For an owned artifact, unlockCost holds the cost of the next level,
                            // taken from the first key of upgradeCost only. Example: level 3 looks
                            // up the level 4 config and uses its first cost item with the player's
                            // current amount.
                            ArtifactUpgradeConfig record = Game.Data.GetArtifactUpgradeConfig(page.ID, page.level + 1);
                            if (record != null)
                            {
                                foreach (int chipID in record.upgradeCost.Keys)
                                {
                                    page.unlockCost = new PropData();
                                    page.unlockCost.propID = chipID;
                                    page.unlockCost.propAmount = record.upgradeCost[chipID];
                                    page.unlockCost.lastNumber = player.PropAmount(page.unlockCost.propID);
                                    break;
                                }
                            }
                            else
                            {
                                // No next-level config means the artifact is at its highest level;
                                // PropClicked shows MAX and a reset button for this null.
                                page.unlockCost = null;
                            }
                        }
                        break;
                    }
                    case PropType.Horse:
                    {
                        if (player.horses.ContainsKey(config[j].ID))
                        {
                            page.own = true;
                        }
                        break;
                    }
                    case PropType.Hallow:
                    {
                        if (player.hallows.ContainsKey(config[j].ID))
                        {
                            page.own = true;
                        }
                        break;
                    }
                }

                if (page.own == false)
                {
                    // Unowned props get their unlock cost, which may be null; only the Hallow
                    // branch of PropClicked checks for that.
                    page.unlockCost = Game.Data.GetUnlockCost(config[j].ID);
                    if (page.unlockCost != null)
                    {
                        page.unlockCost.lastNumber = player.PropAmount(page.unlockCost.propID);
                    }
                }

                propDatas.Add(page);
            }
        }

        Debug.Log("InitPropList: " + propDatas.Count);
    }

    public void InitPropList(int propType)
    {
        typeDatas.Clear();

        // Type 0 copies every entry; any other value keeps only entries of that prop type.
        if (propType == 0)
        {
            for (int i = 0; i < propDatas.Count; i++)
            {
                typeDatas.Add(propDatas[i]);
            }
        }
        else
        {
            List<PropInfo> list = propDatas.FindAll(o => o.propType == propType);
            for (int i = 0; i < list.Count; i++)
            {
                typeDatas.Add(list[i]);
            }
        }
        // Sorting uses PropInfo's own ordering, so row order is fixed here and PropUnlock and the
        // other replies must find rows by ID.
        typeDatas.Sort();

        var tempList = new List<object>();
        for (int i = 0; i < typeDatas.Count; i++)
        {
            tempList.Add(typeDatas[i]);
        }
        m_PropList.Init(tempList);
        // With no entries the info panel and the large prop view are hidden instead of showing the
        // previous selection.
        m_PropInfo.gameObject.SetActive(tempList.Count > 0);
        m_Prop.transform.parent.gameObject.SetActive(tempList.Count > 0);
        if (tempList.Count > 0)
        {
            // The first row is selected so the detail area always matches a visible entry.
            m_PropList.ItemClicked(0);
        }
        else
        {
            // The selection marker of the previous list is hidden when there is nothing to select.
            if (m_PropList.selectTarget != null)
            {
                m_PropList.selectTarget.gameObject.SetActive(false);
            }
        }
    }

    public void ArtifactPowerUpdate(int propID)
    {
        // Only a change of prop ID 13 is handled; among artifact and hallow entries, only those
        // whose cost item is that prop get a new stock count.
        if (propID == 13)
        {
            for (int i = 0; i < propDatas.Count; i++)
            {
                if (propDatas[i].propType == (int)PropType.Hallow || propDatas[i].propType == (int)PropType.Artifact)
                {
                    if (propDatas[i].unlockCost != null && propDatas[i].unlockCost.propID == propID)
                    {
                        propDatas[i].unlockCost.lastNumber = player.PropAmount(propID);
                    }
                }
            }
            // The selected row is redrawn only when the current tab is artifacts or hallows and
            // has rows, so its slider and count match the new stock.
            if (selectPropType == PropType.Artifact || selectPropType == PropType.Hallow)
            {
                if (typeDatas.Count > 0)
                {
                    m_PropList.ItemClicked(selectIndex);
                }
            }
        }
    }

    public void PropClicked(int index)
    {
        selectIndex = index;

        // Name, description and type come from the config; ownership, level and cost come from the
        // PropInfo entry.
        PropInfo page = typeDatas[index];
        PropConfig config = Game.Data.GetPropConfig(page.ID);
        m_Prop.Init(page);
        m_Prop.DisplayState();

        m_Text[1].text = Game.Language.ConvertText(config.name);
        m_Text[3].text = Game.Language.ConvertText(config.describe);
        m_Text[3].text += "\n" + Game.Language.ConvertText(config.income);
        // The description box is resized to the text's preferred height at a fixed width of 290 so
        // longer descriptions are not cut off.
        m_Text[3].transform.GetComponent<RectTransform>().sizeDelta = new Vector2(290f, m_Text[3].preferredHeight);

        // All action controls are hidden and m_Btn[0] is moved back to the centre first, because
        // the artifact branch below shifts it and each type shows a different subset.
        m_Btn[0].gameObject.SetActive(false);
        m_Btn[0].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        m_Btn[1].gameObject.SetActive(false);
        m_Img[0].gameObject.SetActive(false);
        m_Img[1].gameObject.SetActive(false);
        m_Slider.gameObject.SetActive(false);
        switch ((PropType)config.type)
        {
            case PropType.Weapon:
            {
                if (page.own)
                {
                    m_Img[0].gameObject.SetActive(true);
                }
                else
                {
                    m_Slider.gameObject.SetActive(true);
                    // Progress is stock over required amount. Example: 30 held of 50 needed gives
                    // 0.6 and the text 30/50.
                    m_Slider.value = (float)page.unlockCost.lastNumber / page.unlockCost.propAmount;
                    m_Text[2].text = page.unlockCost.lastNumber + "/" + page.unlockCost.propAmount;

                    m_Text[4].text = Game.Language.ConvertText("JieSuo");

                    m_Btn[0].gameObject.SetActive(true);
                    // The same button serves unlock, upgrade and reset, so old listeners are
                    // removed first; otherwise one click would run every operation bound before.
                    m_Btn[0].onClick.RemoveAllListeners();
                    m_Btn[0].onClick.AddListener(() => {
                        OperationClicked((int)Operater.Unlock);
                    });
                }
                break;
            }
            case PropType.Horse:
            {
                if (page.own)
                {
                    m_Img[0].gameObject.SetActive(true);
                }
                else
                {
                    m_Slider.gameObject.SetActive(true);
                    m_Slider.value = (float)page.unlockCost.lastNumber / page.unlockCost.propAmount;
                    m_Text[2].text = page.unlockCost.lastNumber + "/" + page.unlockCost.propAmount;

                    m_Text[4].text = Game.Language.ConvertText("JieSuo");

                    m_Btn[0].gameObject.SetActive(true);
                    m_Btn[0].onClick.RemoveAllListeners();
                    m_Btn[0].onClick.AddListener(() => {
                        OperationClicked((int)Operater.Unlock);
                    });
                }
                break;
            }
            case PropType.Artifact:
            {
                if (page.own)
                {
                    // A null cost on an owned artifact means highest level: full slider, MAX
                    // label, and the main button becomes reset.
                    if (page.unlockCost == null)
                    {
                        m_Slider.gameObject.SetActive(true);
                        m_Slider.value = 1f;
                        m_Text[2].text = "MAX";

                        m_Img[1].gameObject.SetActive(true);

                        m_Text[4].text = Game.Language.ConvertText("ChongZhi");

                        m_Btn[0].gameObject.SetActive(true);
                        m_Btn[0].onClick.RemoveAllListeners();
                        m_Btn[0].onClick.AddListener(() => {
                            OperationClicked((int)Operater.Reset);
                        });
                    }
                    else
                    {
                        // The upgrade button moves left by 80 to make room for the second button
                        // shown below it.
                        m_Btn[0].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-80f, 0f);
                        m_Slider.gameObject.SetActive(true);
                        m_Slider.value = (float)page.unlockCost.lastNumber / page.unlockCost.propAmount;
                        m_Text[2].text = page.unlockCost.lastNumber + "/" + page.unlockCost.propAmount;

                        m_Text[4].text = Game.Language.ConvertText("ShengJi");

                        m_Btn[0].gameObject.SetActive(true);
                        m_Btn[0].onClick.RemoveAllListeners();
                        m_Btn[0].onClick.AddListener(() => {
                            OperationClicked((int)Operater.Upgrade);
                        });

                        // At level 1 the second button destroys the artifact; above level 1 it
                        // resets it, matching the level checks in OperationClicked.
                        if (page.level == 1)
                        {
                            m_Text[5].text = Game.Language.ConvertText("FengHuan");

                            m_Btn[1].gameObject.SetActive(true);
                            m_Btn[1].onClick.RemoveAllListeners();
                            m_Btn[1].onClick.AddListener(() => {
                                OperationClicked((int)Operater.Destroy);
                            });
                        }
                        else
                        {
                            m_Text[5].text = Game.Language.ConvertText("ChongZhi");

                            m_Btn[1].gameObject.SetActive(true);
                            m_Btn[1].onClick.RemoveAllListeners();
                            m_Btn[1].onClick.AddListener(() => {
                                OperationClicked((int)Operater.Reset);
                            });
                        }
                    }
                }
                else
                {
                    m_Slider.gameObject.SetActive(true);
                    m_Slider.value = (float)page.unlockCost.lastNumber / page.unlockCost.propAmount;
                    m_Text[2].text = page.unlockCost.lastNumber + "/" + page.unlockCost.propAmount;

                    // Unowned artifacts use the Unlock operation with their own unlock cost.
                    m_Text[4].text = Game.Language.ConvertText("GanZhao");

                    m_Btn[0].gameObject.SetActive(true);
                    m_Btn[0].onClick.RemoveAllListeners();
                    m_Btn[0].onClick.AddListener(() => {
                        OperationClicked((int)Operater.Unlock);
                    });
                }
                break;
            }
            case PropType.Hallow:
            {
                if (page.own)
                {
                    m_Img[0].gameObject.SetActive(true);
                }
                else
                {
                    // A hallow without an unlock cost shows no slider and no button.
                    if (page.unlockCost != null)
                    {
                        m_Slider.gameObject.SetActive(true);
                        m_Slider.value = (float)page.unlockCost.lastNumber / page.unlockCost.propAmount;
                        m_Text[2].text = page.unlockCost.lastNumber + "/" + page.unlockCost.propAmount;

                        m_Text[4].text = Game.Language.ConvertText("HeCheng");

                        m_Btn[0].gameObject.SetActive(true);
                        m_Btn[0].onClick.RemoveAllListeners();
                        m_Btn[0].onClick.AddListener(() => {
                            OperationClicked((int)Operater.Unlock);
                        });
                    }
                }
                break;
            }
        }
    }

    public void PageClicked(int index)
    {
        Controller.Instance.sound.PlayClickSound();

        // mData gives the prop type for each tab index; that type drives the filtering.
        selectPropType = m_PageList.mData[index];
        InitPropList((int)selectPropType);
    }

    public void ButtonClicked(int index)
    {
        // firstClick lets one call through without a click sound, such as the selection made by
        // InitPanel.
        if (firstClick)
        {
            firstClick = false;
        }
        else
        {
            Controller.Instance.sound.PlayClickSound();
        }
        PanelID panelID = m_ButtonList.mData[index];
        switch (panelID)
        {
            case PanelID.Panel_Rank:
            {
                // Rank and BackPack open on top of this panel, and RemovePanelCallback receives
                // what they report when they close.
                Panel panel = Controller.Instance.ui.CreatePanel(panelID).GetComponent<Panel>();
                panel.removeCB = RemovePanelCallback;

                break;
            }
            case PanelID.Panel_BackPack:
            {
                Panel panel = Controller.Instance.ui.CreatePanel(panelID).GetComponent<Panel>();
                panel.removeCB = RemovePanelCallback;

                break;
            }
            // This panel is already showing, so its own button does nothing.
            case PanelID.Panel_Collection:
            {
                break;
            }
        }
    }

    public void RemovePanelCallback(ArrayList parameters)
    {
        // parameters[0] is the panel ID the closing panel asks to go to; Rank and BackPack are
        // opened again with the same callback, Main closes this panel as well.
        PanelID panelID = (PanelID)parameters[0];
        switch (panelID)
        {
            case PanelID.Panel_Collection:
            {
                // Returning to this panel reselects its own button in the button list.
                m_ButtonList.ItemClicked(0);
                break;
            }
            case PanelID.Panel_Rank:
            {
                Panel panel = Controller.Instance.ui.CreatePanel(panelID).GetComponent<Panel>();
                panel.removeCB = RemovePanelCallback;

                break;
            }
            case PanelID.Panel_BackPack:
            {
                Panel panel = Controller.Instance.ui.CreatePanel(panelID).GetComponent<Panel>();
                panel.removeCB = RemovePanelCallback;

                break;
            }
            case PanelID.Panel_Main:
            {
                RemovePanel();

                break;
            }
        }
    }

    public void OperationClicked(int index)
    {
        Operater operater = (Operater)index;
        switch (operater)
        {
            case Operater.Unlock:
            {
                Controller.Instance.sound.PlayClickSound();

                // The action applies to the row last selected through PropClicked.
                PropInfo page = typeDatas[selectIndex];
                if (page.own == false)
                {
                    // The check uses the stock recorded in the entry; a shortage shows a message
                    // for the missing prop instead of sending a request.
                    if (page.unlockCost.lastNumber >= page.unlockCost.propAmount)
                    {
                        UILogic.Instance.Request_PropUnlock(page.ID, PropUnlock);
                    }
                    else
                    {
                        BoardCast.Instance.ShortOfResource(page.unlockCost.propID);
                    }
                }
                break;
            }
            case Operater.Upgrade:
            {
                Controller.Instance.sound.PlayClickSound();

                PropInfo page = typeDatas[selectIndex];
                if (page.own && page.propType == (int)PropType.Artifact)
                {
                    if (page.unlockCost.lastNumber >= page.unlockCost.propAmount)
                    {
                        // The current level is sent with the upgrade request; PropUpgrade reads
                        // the new level back from the player.
                        UILogic.Instance.Request_PropUpgrade(page.ID, page.level, PropUpgrade);
                    }
                    else
                    {
                        BoardCast.Instance.ShortOfResource(page.unlockCost.propID);
                    }
                }
                break;
            }
            case Operater.Destroy:
            {
                Controller.Instance.sound.PlayClickSound();

                PropInfo page = typeDatas[selectIndex];
                // Destroy is only allowed for an owned artifact at level 1.
                if (page.own && page.propType == (int)PropType.Artifact && page.level == 1)
                {
                    // The flag is set before the tip opens so that Confirm knows a destroy is
                    // pending.
                    isDestroy = true;
                    if (destroyCost.Count > 0)
                    {
                        for (int i = 0; i < destroyCost.Count; i++)
                        {
                            // Stock counts are refreshed just before the tip so it shows current
                            // amounts against the fixed destroy cost.
                            destroyCost[i].lastNumber = player.PropAmount(destroyCost[i].propID);
                        }
                        Tip_SpeedUp tipReset = Manager_Character.Instance.CreateUIItem(
                            "UI/NItem/", "Tip_SpeedUp", 1f,
                            Controller.Instance.ui.CurrentPanel().gameObject.transform, ResourceType.UI
                            ).GetComponent<Tip_SpeedUp>();
                        tipReset.Init(destroyCost, destroyEvent.eventID, 0);
                        // The tip's int result is routed back here; Confirm carries out the
                        // destroy.
                        tipReset.removeCB = OperationClicked;
                    }
                    else
                    {
                        // With no destroy cost there is nothing to show, so it goes straight to
                        // Confirm.
                        OperationClicked((int)Operater.Confirm);
                    }
                }
                break;
            }
            case Operater.Reset:
            {
                Controller.Instance.sound.PlayClickSound();

                PropInfo page = typeDatas[selectIndex];
                // Reset is only allowed for an owned artifact above level 1.
                if (page.own && page.propType == (int)PropType.Artifact && page.level > 1)
                {
                    isReset = true;
                    if (resetCost.Count > 0)
                    {
                        for (int i = 0; i < resetCost.Count; i++)
                        {
                            resetCost[i].lastNumber = player.PropAmount(resetCost[i].propID);
                        }
                        Tip_SpeedUp tipReset = Manager_Character.Instance.CreateUIItem(
                            "UI/NItem/", "Tip_SpeedUp", 1f,
                            Controller.Instance.ui.CurrentPanel().gameObject.transform, ResourceType.UI
                            ).GetComponent<Tip_SpeedUp>();
                        // The tip shows the reset cost list with the counts refreshed just above.
                        tipReset.Init(resetCost, resetEvent.eventID, 0);
                        tipReset.removeCB = OperationClicked;
                    }
                    else
                    {
                        OperationClicked((int)Operater.Confirm);
                    }
                }
                break;
            }
            case Operater.Confirm:
            {
                PropInfo page = typeDatas[selectIndex];

                if (isReset == true)
                {
                    // Each cost line is checked again; the first one short is reported and the
                    // method returns without sending a request.
                    for (int i = 0; i < resetCost.Count; i++)
                    {
                        if (resetCost[i].lastNumber < resetCost[i].propAmount)
                        {
                            BoardCast.Instance.ShortOfResource(resetCost[i].propID);
                            return;
                        }
                    }
                    // Ownership, type and level are checked again because the selected row is read
                    // again here, not carried over from the click that opened the tip.
                    if (page.own && page.propType == (int)PropType.Artifact && page.level > 1)
                    {
                        UILogic.Instance.Request_PropReset(page.ID, page.level, PropReset);
                    }
                }

                if (isDestroy == true)
                {
                    for (int i = 0; i < destroyCost.Count; i++)
                    {
                        if (destroyCost[i].lastNumber < destroyCost[i].propAmount)
                        {
                            BoardCast.Instance.ShortOfResource(destroyCost[i].propID);
                            return;
                        }
                    }
                    if (page.own && page.propType == (int)PropType.Artifact && page.level == 1)
                    {
                        // Recycle always sends level 1, the only level Destroy accepts.
                        UILogic.Instance.Request_PropRecycle(page.ID, 1, PropRecycle);
                    }
                }

                // Both flags are cleared once the pending action has been sent.
                isReset = false;
                isDestroy = false;

                break;
            }
            case Operater.Close:
            {
                Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");

                RemovePanel();

                break;
            }
        }
    }

    public void PropUnlock(ArrayList parameters)
    {
        // parameters[0] is the result code and parameters[1] the prop ID; parameters[2] decides
        // whether a reward tip is shown.
        if ((GenerError)parameters[0] == GenerError.Success)
        {
            int propID = (int)parameters[1];

            // The row is found by ID because the list may have been refiltered or resorted; if the
            // prop is not in the current tab, nothing is updated.
            int index = typeDatas.FindIndex(o => o.ID == propID);
            if (index != -1)
            {
                PropInfo page = typeDatas[index];
                page.own = true;
                if (page.config.type == (int)PropType.Artifact)
                {
                    // A newly unlocked artifact is level 1, so the cost shown next is the one for
                    // level 2, or null if there is no level 2.
                    page.level = 1;

                    ArtifactUpgradeConfig record = Game.Data.GetArtifactUpgradeConfig(page.ID, page.level + 1);
                    if (record != null)
                    {
                        foreach (int chipID in record.upgradeCost.Keys)
                        {
                            page.unlockCost = new PropData();
                            page.unlockCost.propID = chipID;
                            page.unlockCost.propAmount = record.upgradeCost[chipID];
                            page.unlockCost.lastNumber = player.PropAmount(page.unlockCost.propID);
                            break;
                        }
                    }
                    else
                    {
                        page.unlockCost = null;
                    }
                }
                // ItemUpdate refreshes the row and ItemClicked redraws the detail area with the
                // new state.
                m_PropList.ItemUpdate(index, page);
                m_PropList.ItemClicked(index);

                if ((bool)parameters[2] == true)
                {
                    Transform btn_confirm = m_Btn[0].transform;
                    // The reward tip is attached to the main action button, which started the
                    // unlock.
                    Tip_PropReward tip = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1f, btn_confirm, ResourceType.UI).GetComponent<Tip_PropReward>();
                    tip.Init(player.LastReward());
                }
            }
        }
    }

    public void PropUpgrade(ArrayList parameters)
    {
        if ((GenerError)parameters[0] == GenerError.Success)
        {
            int propID = (int)parameters[1];

            int index = typeDatas.FindIndex(o => o.ID == propID);
            if (index != -1)
            {
                PropInfo page = typeDatas[index];
                if (page.config.type == (int)PropType.Artifact)
                {
                    // The new level is read from the player instead of adding one to the old
                    // value.
                    page.level = player.ArtifactLevel(page.ID);

                    ArtifactUpgradeConfig record = Game.Data.GetArtifactUpgradeConfig(page.ID, page.level + 1);
                    if (record != null)
                    {
                        foreach (int chipID in record.upgradeCost.Keys)
                        {
                            page.unlockCost = new PropData();
                            page.unlockCost.propID = chipID;
                            page.unlockCost.propAmount = record.upgradeCost[chipID];
                            page.unlockCost.lastNumber = player.PropAmount(page.unlockCost.propID);
                            break;
                        }
                    }
                    else
                    {
                        page.unlockCost = null;
                    }
                }
                m_PropList.ItemUpdate(index, page);
                m_PropList.ItemClicked(index);
            }
        }
    }

    public void PropReset(ArrayList parameters)
    {
        if ((GenerError)parameters[0] == GenerError.Success)
        {
            int propID = (int)parameters[1];

            int index = typeDatas.FindIndex(o => o.ID == propID);
            if (index != -1)
            {
                PropInfo page = typeDatas[index];
                if (page.config.type == (int)PropType.Artifact)
                {
                    // After a reset the level is read from the player again and the next-level
                    // cost worked out anew.
                    page.level = player.ArtifactLevel(page.ID);

                    ArtifactUpgradeConfig record = Game.Data.GetArtifactUpgradeConfig(page.ID, page.level + 1);
                    if (record != null)
                    {
                        foreach (int chipID in record.upgradeCost.Keys)
                        {
                            page.unlockCost = new PropData();
                            page.unlockCost.propID = chipID;
                            page.unlockCost.propAmount = record.upgradeCost[chipID];
                            page.unlockCost.lastNumber = player.PropAmount(page.unlockCost.propID);
                            break;
                        }
                    }
                    else
                    {
                        page.unlockCost = null;
                    }
                }
                m_PropList.ItemUpdate(index, page);
                m_PropList.ItemClicked(index);

                if ((bool)parameters[2] == true)
                {
                    Transform btn_confirm = m_Btn[0].transform;
                    Tip_PropReward tip = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1f, btn_confirm, ResourceType.UI).GetComponent<Tip_PropReward>();
                    tip.Init(player.LastReward());
                }
            }
        }
    }

    public void PropRecycle(ArrayList parameters)
    {
        if ((GenerError)parameters[0] == GenerError.Success)
        {
            int propID = (int)parameters[1];

            int index = typeDatas.FindIndex(o => o.ID == propID);
            if (index != -1)
            {
                PropInfo page = typeDatas[index];
                if (page.config.type == (int)PropType.Artifact)
                {
                    // After recycling, the level is read from the player; at 0 the artifact is
                    // unowned again and gets its unlock cost back with the current stock.
                    page.level = player.ArtifactLevel(page.ID);
                    if (page.level == 0)
                    {
                        page.own = false;
                        page.unlockCost = Game.Data.GetUnlockCost(page.ID);
                        page.unlockCost.lastNumber = player.PropAmount(page.unlockCost.propID);
                    }
                }
                m_PropList.ItemUpdate(index, page);
                m_PropList.ItemClicked(index);

                if ((bool)parameters[2] == true)
                {
                    // Here the reward tip is attached to m_Btn[1], the button that starts a
                    // destroy.
                    Transform btn_confirm = m_Btn[1].transform;
                    Tip_PropReward tip = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1f, btn_confirm, ResourceType.UI).GetComponent<Tip_PropReward>();
                    tip.Init(player.LastReward());
                }
            }
        }
    }
}
