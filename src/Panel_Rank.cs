/*
 * Shows three leaderboards as pages, fetching each board only the first time its page opens after
 * InitPanel. The entries and the player's own rank are cached per page. Page index, rankTypes,
 * rankDatas and rankNumbers share the same 0 to 2 order, so RankData maps the reply's type back to
 * an index before filling the caches and rendering through InitRank. Side buttons and Close store
 * a target PanelID in parameters before calling RemovePanel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Rank : Panel
{
    public Image m_TitleImg;
    public Text[] m_Text;
    public Button[] m_Btn;
    public Item_ButtonList m_ButtonList;
    public Item_PageList m_PageList;
    public Item_GeneralList m_RankList;
    public Item_GeneralList m_RewardList;
    public List<int> rankNumbers;

    private List<RankType> rankTypes;
    public List<List<RankData>> rankDatas;

    public enum Operater
    {
        Close = 10,
        Confirm,
        Cancel,
    }

    /// <summary>
    /// These values are the type ids sent in rank requests and matched in replies, not list
    /// positions.
    /// </summary>
    public enum RankType
    {
        GongJi = 5,
        WuXun = 6,
        ZhenYing = 8,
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
            // Every text starts white; texts 3 and 4, which show the player's own value and rank,
            // are then set black.
            m_Text[3].color = ColorDefine.colorBlackText;
            m_Text[4].color = ColorDefine.colorBlackText;


            m_Btn[0].onClick.AddListener(delegate { OperationClicked((int)Operater.Close); });

            m_ButtonList.itemIntCB = ButtonClicked;
            m_ButtonList.Init();

            m_PageList.itemIntCB = PageClicked;
            m_PageList.Init();

            rankNumbers = new List<int>();
            rankDatas = new List<List<RankData>>();

            rankTypes = new List<RankType>();
            rankTypes.Add(RankType.GongJi);
            rankTypes.Add(RankType.WuXun);
            rankTypes.Add(RankType.ZhenYing);
        }

        m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Title_PaiHang", m_TitleImg);
        m_Text[0].text = Game.Language.ConvertText("PaiMing");
        m_Text[1].text = Game.Language.ConvertText("NiCheng");
        m_Text[5].text = Game.Language.ConvertText("PaiHangJiangLi");

        // The caches reset on each InitPanel, so every opening fetches each board again. Null
        // marks a page not yet loaded, and -1 marks an unknown own rank.
        rankDatas.Clear();
        rankDatas.Add(null);
        rankDatas.Add(null);
        rankDatas.Add(null);

        rankNumbers.Clear();
        rankNumbers.Add(-1);
        rankNumbers.Add(-1);
        rankNumbers.Add(-1);

        // This is paired with UpdateStateOn(false) in RemovePanel.
        m_ButtonList.UpdateStateOn(true);

        // Button entry 1 and page 0 form the starting selection; page 0 is the GongJi board in
        // rankTypes.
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
        base.RemovePanel();
    }

    public override void HidePanel()
    {
        base.HidePanel();
    }

    public void PageClicked(int index)
    {
        Controller.Instance.sound.PlayClickSound();

        // The list is hidden while a fetch is pending, and InitRank shows it again when the data
        // arrives.
        m_RankList.gameObject.SetActive(false);
        if (rankDatas[index] == null)
        {
            UILogic.Instance.Request_RankData((int)rankTypes[index], RankData);
        }
        else
        {
            InitRank(index);
        }
    }

    public void InitRank(int index)
    {
        m_RankList.gameObject.SetActive(true);

        List<object> list = new List<object>();
        // A null cache renders as an empty list.
        if (rankDatas[index] != null)
        {
            for (int i = 0; i < rankDatas[index].Count; i++)
            {
                list.Add(rankDatas[index][i]);
            }
        }

        m_RankList.Init(list);

        switch (rankTypes[index])
        {
            case RankType.GongJi:
                m_Text[2].text = Game.Language.ConvertText("GongJi");
                m_Text[3].text = Game.Language.ConvertText("DangQianGongJi") + ": " + player.officePosition.propAmount;
                m_Text[4].text = Game.Language.ConvertText("WoDePaiMing") + ": " + rankNumbers[index].ToString();
                break;
            case RankType.WuXun:
                m_Text[2].text = Game.Language.ConvertText("WuXun");
                m_Text[3].text = Game.Language.ConvertText("DangQianWuXun") + ": " + player.personTitle.propAmount;
                m_Text[4].text = Game.Language.ConvertText("WoDePaiMing") + ": " + rankNumbers[index].ToString();
                break;
            case RankType.ZhenYing:
                m_Text[2].text = Game.Language.ConvertText("ShiLi");
                // The faction board has no player value or own rank, so both texts are cleared.
                m_Text[3].text = "";
                m_Text[4].text = "";
                break;
        }

        List<RankRewardConfig> rankRewardConfigs = Game.Data.GetRankRewardConfigs((int)rankTypes[index]);
        // The sort order comes from the comparison that RankRewardConfig defines.
        rankRewardConfigs.Sort();
        list = new List<object>();
        for (int i = 0; i < rankRewardConfigs.Count; i++)
        {
            list.Add(rankRewardConfigs[i]);
        }

        m_RewardList.Init(list);
    }

    public void ButtonClicked(int index)
    {
        Controller.Instance.sound.PlayClickSound();

        // mData maps button positions to panel ids; picking the rank panel itself does nothing.
        PanelID t_panelID = m_ButtonList.mData[index];
        switch (t_panelID)
        {
            case PanelID.Panel_Collection:
                parameters = new ArrayList();
                parameters.Add(t_panelID);
                RemovePanel();
                break;
            case PanelID.Panel_BackPack:
                parameters = new ArrayList();
                parameters.Add(t_panelID);
                RemovePanel();
                break;
            case PanelID.Panel_Rank:
                break;
        }
    }

    public void OperationClicked(int index)
    {
        Operater t_operater = (Operater)index;

        switch (t_operater)
        {
            case Operater.Close:
                Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
                parameters = new ArrayList();
                parameters.Add(PanelID.Panel_Main);
                RemovePanel();
                break;
        }
    }

    public void RankData(ArrayList parameters)
    {
        // The reply holds the error code at [0], the board type at [1], the player's rank at [2]
        // and the entries at [3]. For example, type 6 finds index 1 (WuXun). A type missing from
        // rankTypes is dropped without rendering.
        if ((GenerError)parameters[0] == GenerError.Succeed)
        {

            int type = (int)parameters[1];
            int myIndex = (int)parameters[2];
            List<RankData> rankList = (List<RankData>)parameters[3];

            int index = rankTypes.FindIndex(o => (int)o == type);
            if (index != -1)
            {
                rankNumbers[index] = myIndex;
                rankDatas[index] = rankList;
                InitRank(index);
            }
        }
    }
}
