/*
 * Shows the player's owned gift boxes and materials in a list, with a detail pane for the selected
 * prop. propDatas holds exactly the entries shown in m_PropList in the same order, so list indices
 * and propDatas indices refer to the same prop. Only props with a positive amount are kept.
 * OnPropUpdate and PropUse keep both lists in step as counts change. Using a gift box goes through
 * a UILogic request, and its reply adjusts the count and shows any reward. The tab buttons and the
 * close button store a target PanelID in parameters before removing the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_BackPack : Panel
{
    public Image m_TitleImg;
    public Text[] m_Text;
    public Button[] m_Btn;

    public Item_Prop m_Prop;
    public Item_ButtonList m_ButtonList;
    public Item_PropList m_PropList;

    public Transform m_PropInfo;

    /// <summary>
    /// Index of the prop whose details are shown. PropUse compares it with an updated index to
    /// decide whether to refresh the detail text.
    /// </summary>
    public int selectIndex;

    List<PropInfo> propDatas;

    public PropInfo myData;

    public enum Operater
    {
        Use = 0,
        Close = 10
    }

    public override void InitPanel()
    {
        base.InitPanel();

        if (!inited)
        {
            inited = true;
            for (int i = 0; i < m_Text.Length; i++)
            {
                m_Text[i].color = ColorDefine.colorWhiteText;
            }
            // m_Text[4] is the label of the use button, so it gets gray text after the loop sets
            // every text white.
            m_Text[4].color = ColorDefine.colorGrayText;

            m_ButtonList.itemIntCB = new CallbackWithInt(ButtonClicked);
            m_ButtonList.Init();

            m_PropList.itemIntCB = new CallbackWithInt(PropClicked);

            // The Use listener passes 0, which matches Operater.Use.
            m_Btn[0].onClick.AddListener(() => OperationClicked(0));
            m_Btn[1].onClick.AddListener(() => OperationClicked((int)Operater.Close));

            propDatas = new List<PropInfo>();
        }


        m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Title_BeiBao", m_TitleImg);

        m_ButtonList.UpdateStateOn(true);
        
        InitPropList();

        // Selecting tab 2 on each init marks that tab as current.
        m_ButtonList.ItemClicked(2);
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
    { }

    /// <summary>
    /// Rebuilds propDatas and the list from the config tables for gift boxes and materials, keeping
    /// only props the player holds at least one of.
    /// </summary>
    public void InitPropList()
    {
        propDatas.Clear();

        List<PropType> types = new List<PropType>();

        types.Add(PropType.GiftBox);
        types.Add(PropType.Material);


        // newData receives the same props as propDatas in the same order, which keeps indices
        // aligned between the list view and propDatas.
        List<object> newData = new List<object>();

        for (int j = 0; j < types.Count; j++)
        {
            List<PropConfig> temp = Game.Data.GetPropConfigs((int)types[j]);

            for (int i = 0; i < temp.Count; i++)
            {
                PropInfo prop = temp[i].ConfigToInfo();
                prop.propType = temp[i].type;
                prop.own = false;
                prop.amount = player.PropAmount(prop.ID);
                if (prop.amount > 0)
                {
                    prop.own = true;
                    propDatas.Add(prop);
                    newData.Add(prop);
                }
            }
        }
        m_PropList.Init(newData);

        // The detail pane is visible only when at least one prop is owned. With none, any
        // selection marker is hidden instead of selecting an item.
        m_PropInfo.gameObject.SetActive(newData.Count > 0);
        if (newData.Count > 0)
        {
            m_PropList.ItemClicked(0);
        }
        else
        {
            if (m_PropList.selectTarget != null)
                m_PropList.selectTarget.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Keeps the list in step with one prop's count. A listed prop has its amount refreshed; an
    /// unlisted gift box or material with a positive amount is appended at the end.
    /// </summary>
    public void OnPropUpdate(int propID)
    {
        int index = propDatas.FindIndex(o => o.ID == propID);
        if (index != -1)
        {
            propDatas[index].amount = player.PropAmount(propID);
            m_PropList.ItemUpdate(index, propDatas[index]);
        }
        else
        {
            PropConfig prop = Game.Data.GetPropConfig(propID);
            
                if (prop.type == (int)PropType.GiftBox || prop.type == (int)PropType.Material)
                {

                    PropInfo newProp = prop.ConfigToInfo();
                    newProp.propType = prop.type;

                    newProp.own = false;
                    newProp.amount = player.PropAmount(newProp.ID);
                    if (newProp.amount > 0)
                    {
                        newProp.own = true;
                        propDatas.Add(newProp);
                        m_PropList.AddItem(propDatas.Count - 1, newProp);
                        // If the pane was hidden because the list had been empty, it is shown
                        // again and the first item is selected.
                        if (!m_PropInfo.gameObject.activeSelf)
                        {
                            m_PropInfo.gameObject.SetActive(propDatas.Count > 0);
                            if (propDatas.Count > 0)
                            {
                                m_PropList.ItemClicked(0);
                            }
                        }
                    }
                }
        }
    }

    public void PropClicked(int index)
    {
        myData = propDatas[index];
        selectIndex = index;

        m_Prop.Init(myData);
        m_Prop.DisplayState();
        
        m_Text[0].text = Game.Language.ConvertText("XiangQing");
        m_Text[1].text = Game.Language.ConvertText(myData.config.name);
        m_Text[2].text = Game.Language.ConvertText("YongYou") + ": " + myData.amount;
        m_Text[3].text = Game.Language.ConvertText(myData.config.describe);
        m_Text[3].text += "\n" + Game.Language.ConvertText(myData.config.income);
        
        // The description box keeps a width of 290 and grows to the text's preferred height, so
        // long descriptions are not clipped.
        m_Text[3].transform.GetComponent<RectTransform>().sizeDelta = new Vector2(290, m_Text[3].preferredHeight);
        // Only gift boxes show the use button; materials can be viewed but not used here.
        if (myData.propType == (int)PropType.GiftBox)
        {
            m_Text[4].text = Game.Language.ConvertText("ShiYong");

            m_Btn[0].gameObject.SetActive(true);
        }
        else
        {
            m_Btn[0].gameObject.SetActive(false);
        }
    }

    public void ButtonClicked(int index)
    {
        if (firstClick)
            firstClick = false;
        else
            Controller.Instance.sound.PlayClickSound();

        PanelID btn = m_ButtonList.mData[index];
        switch (btn)
        {
            case PanelID.Panel_Collection:
                // Collection and Rank each store the chosen PanelID in parameters and then remove
                // this panel. Close does the same with Panel_Main.
                parameters = new System.Collections.ArrayList();
                parameters.Add(btn);
                RemovePanel();
                break;
            case PanelID.Panel_Rank:
                parameters = new System.Collections.ArrayList();
                parameters.Add(btn);
                RemovePanel();
                break;
        }
    }

    public void OperationClicked(int index)
    {
        Operater operater = (Operater)index;
        switch (operater)
        {
            case Operater.Close:
                Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
                parameters = new System.Collections.ArrayList();
                parameters.Add(PanelID.Panel_Main);
                RemovePanel();
                break;
            case Operater.Use:
                // The use request is sent only when the selected prop's count is above zero.
                if (myData.amount > 0)
                {
                    UILogic.Instance.Request_ShopBuy(myData.ID, new CallbackWithArray(PropUse));
                }
                break;
        }
    }

    /// <summary>
    /// The reply holds a status, the prop ID, and a flag for showing the last reward. A status of 0
    /// is the only one processed.
    /// </summary>
    public void PropUse(System.Collections.ArrayList parameters)
    {
        if ((int)parameters[0] == 0)
        {
            int propID = (int)parameters[1];

            int index = propDatas.FindIndex(o => o.ID == propID);
            if (index != -1)
            {
                // The local count drops by one. For example, an amount of 1 becomes 0 and the
                // entry leaves both propDatas and the list, after which the first remaining item
                // is selected.
                propDatas[index].amount--;
                if (propDatas[index].amount == 0)
                {
                    propDatas.RemoveAt(index);
                    m_PropList.RemoveItem(index);
                    m_PropInfo.gameObject.SetActive(propDatas.Count > 0);
                    if (propDatas.Count > 0)
                    {
                        m_PropList.ItemClicked(0);
                    }
                }
                else
                {
						m_PropList.ItemUpdate(index, propDatas[index]);
                    // Re-clicking the selected item rebuilds the detail text so the shown amount
                    // matches the new count.
                    if (selectIndex == index)
                    {
						m_PropList.ItemClicked(index);
                    }
                }
            }

            if ((bool)parameters[2])
            {
                Transform parent = m_Btn[0].transform;

                var obj = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1f, parent, ResourceType.UI);
                obj.GetComponent<Tip_PropReward>().Init(player.LastReward());

                // Each rewarded prop is passed to OnPropUpdate, so newly gained gift boxes or
                // materials appear in the list.
                for (int i = 0; i < player.LastReward().Count; i++)
                {
                    OnPropUpdate(player.LastReward()[i].propID);
                }
            }
        }
    }
}
