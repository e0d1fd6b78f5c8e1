/*
 * Shows the player's stored battle records as a list and opens a round-by-round page for the one
 * picked. InitPanel wires the callbacks once, then on every call hides the round page and refills
 * the list from player.battles. Clicking a row asks UILogic for that battle's detail, and
 * BattleDetail opens m_PageRound with the reply and switches the background music. Close first
 * shuts the round page, restoring the music, and only closes the panel itself when the page is
 * already hidden, storing the panel to go to in parameters.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class Panel_Battle : Panel
{
    /// <summary>
    /// Ints passed to OperationClicked by both the close button and m_PageRound.removeCB; only
    /// Close has a case.
    /// </summary>
    public enum Operater
    {
        Close = 10,
        Confirm = 11,
        Cancel = 12,
    }

    public Image m_TitleImg;
    public Text[] m_Text;
    public Button[] m_Btn;
    public Item_ButtonList m_ButtonList;
    public Item_GeneralList m_BattleList;
    public Page_Round m_PageRound;

    /// <summary>
    /// Copy of player.battles taken in InitBattle, so the row index BattleClicked receives maps to
    /// the same record that was listed.
    /// </summary>
    private List<BattleData> battleDatas;
    /// <summary>
    /// -1 means no row selected; InitBattle resets it on every refill.
    /// </summary>
    public int selectIndex;

    public override void InitPanel()
    {
        base.InitPanel();

        // Callback wiring and list creation run only once; every later InitPanel only refreshes
        // what is shown.
        if (inited == false)
        {
            inited = true;

            m_PageRound.removeCB = OperationClicked;
            m_BattleList.itemIntCB = BattleClicked;

            m_ButtonList.itemIntCB = ButtonClicked;
            m_ButtonList.Init();

            m_Btn[0].onClick.AddListener(() => {
                OperationClicked((int)Operater.Close);
            });

            battleDatas = new List<BattleData>();
        }

        m_ButtonList.UpdateStateOn(true);

        m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Title_ZhanBao", m_TitleImg);
        m_Text[0].text = Game.Language.ConvertText("ZhanBaoCunChuTiShi");

        // The round page and its battle sub-page are hidden on each open, so the panel always
        // starts on the list.
        m_PageRound.gameObject.SetActive(false);
        m_PageRound.m_PageBattle.gameObject.SetActive(false);
        m_ButtonList.ItemClicked(2);

        InitBattle();
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
    }

    public override void RemovePanel()
    {
        m_ButtonList.UpdateStateOn(false);
        // CancelInvoke stops any Invoke calls still scheduled on this component before the panel
        // goes away.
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

    public void InitBattle()
    {
        battleDatas.Clear();

        for (int i = 0; i < player.battles.Count; i++)
        {
            battleDatas.Add(player.battles[i]);
        }
        // m_BattleList.Init takes List<object>, so the records are put into a second list of that
        // type.
        var tempList = new List<object>();
        for (int i = 0; i < battleDatas.Count; i++)
        {
            tempList.Add(battleDatas[i]);
        }
        m_BattleList.Init(tempList);

        selectIndex = -1;
    }

    public void ButtonClicked(int index)
    {
        // firstClick lets one call through without a click sound, such as a selection made by code
        // rather than by the player.
        if (firstClick)
        {
            firstClick = false;
        }
        else
        {
            Controller.Instance.sound.PlayClickSound();
        }
        // mData maps a button index to a panel ID; only Hero and Equip are handled, storing that
        // ID in parameters before RemovePanel.
        PanelID panelID = m_ButtonList.mData[index];
        switch (panelID)
        {
            case PanelID.Panel_Hero:
            {
                parameters = new ArrayList();
                parameters.Add(panelID);

                RemovePanel();
                break;
            }
            case PanelID.Panel_Equip:
            {
                parameters = new ArrayList();
                parameters.Add(panelID);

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
            case Operater.Close:
            {
                Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");

                if (m_PageRound.gameObject.activeSelf)
                {
                    m_PageRound.gameObject.SetActive(false);
                    Controller.Instance.sound.ChangeBGM("Sound_ZhuCheng.mp3");
                }
                else
                {
                    parameters = new ArrayList();
                    parameters.Add(PanelID.Panel_Main);
                    RemovePanel();
                }
                break;
            }
        }
    }

    public void BattleClicked(int index)
    {
        // Indexes past the end of the snapshot are ignored rather than selected.
        if (battleDatas.Count > index)
        {
            selectIndex = index;

            // A record still flagged as new is marked viewed before its detail is requested.
            if (battleDatas[index].newItem == true)
            {
                player.BattleViewed(battleDatas[selectIndex].ID, false);
            }

            // The detail arrives asynchronously; BattleDetail is the reply handler.
            UILogic.Instance.Request_BattleDetail(battleDatas[selectIndex].ID, BattleDetail);
        }
    }

    public void BattleDetail(ArrayList parameters)
    {
        // parameters[0] is the result code and parameters[2] the BattleGame; on failure nothing
        // changes.
        if ((GenerError)parameters[0] == GenerError.Success)
        {
            m_PageRound.Init((BattleGame)parameters[2], player.ID);
            m_PageRound.gameObject.SetActive(true);

            Controller.Instance.sound.ChangeBGM("Sound_ZhanChang.mp3");
        }
    }
}
