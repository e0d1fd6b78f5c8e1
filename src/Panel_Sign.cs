/*
 * Runs a monthly sign-in screen. Each configured reward day becomes a list item whose level marks
 * it claimed (1), claimable now (0) or locked (-1), and a month-wide bonus is shown beside the
 * list. InitPanel wires the callbacks once and then selects a tab, which leads to InitSign filling
 * propDatas and extraDatas. Clicking a claimable day or the bonus button sends a request to
 * UILogic. SignReward then applies the reply to those lists and redraws the bonus area through
 * MouthSign.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
//签到
public class Panel_Sign : Panel
{
    /// <summary>
    /// Passed to OperationClicked as ints; that switch acts only on ExtraReward and Close.
    /// </summary>
    public enum Operater
    {
        Sign = 1,
        ExtraReward = 2,
        Close = 10,
        Confirm = 11,
        Cancel = 12,
    }

    public Image m_TitleImg;
    public Text[] m_Text;
    public Button[] m_Btn;
    public Item_ButtonList m_ButtonList;
    public Item_PropList m_SignList;
    public List<Item_Sign> m_PropList;
    /// <summary>
    /// Bonus config for the current month, chosen in InitSign; it stays null when no config for
    /// this month has extra rewards.
    /// </summary>
    public SignRewardConfig extraConfig;

    /// <summary>
    /// One entry per sign-in day: entry i stands for day i+1, which ItemClicked and SignReward rely
    /// on when converting between index and day.
    /// </summary>
    List<PropInfo> propDatas;
    /// <summary>
    /// Bonus reward items. They are built in InitSign and read by MouthSign, PropClicked and
    /// SignReward.
    /// </summary>
    List<PropInfo> extraDatas;

    public GameEvent signEvent;

    public override void InitPanel()
    {
        base.InitPanel();
        if (!inited)
        {
            inited = true;

            m_ButtonList.itemIntCB = ButtonClicked;
            m_ButtonList.Init();

            m_SignList.itemIntCB = ItemClicked;

            m_Text[0].color = ColorDefine.colorWhiteText;
            m_Text[1].color = ColorDefine.colorWhiteText;
            m_Text[2].color = ColorDefine.colorGrayText;

            propDatas = new List<PropInfo>();


            // These listeners sit inside the inited guard, so reopening the panel does not add
            // duplicate handlers.
            m_Btn[0].onClick.AddListener(delegate { this.OperationClicked((int)Operater.Close); });
            m_Btn[1].onClick.AddListener(delegate { this.OperationClicked((int)Operater.ExtraReward); });

            extraDatas = new List<PropInfo>();

            propDatas = new List<PropInfo>();
        }
        m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Title_QianDao", m_TitleImg);

        // Turns the tab list on and selects entry 1 of the list, whose item callback was set to
        // ButtonClicked above.
        m_ButtonList.UpdateStateOn(true);
        m_ButtonList.ItemClicked(1);
    }
    public override void ShowPanel()
    {
        base.ShowPanel();
    }
    public override void RemovePanel() /* 移除 */
    {
        // Pairs with UpdateStateOn(true) in InitPanel.
        m_ButtonList.UpdateStateOn(false);
        base.RemovePanel();
    }
    public override void HidePanel() /* 隐藏 */
    {
        base.HidePanel();
    }
    public override void OnTimeUpdate(float deltaTime)
    {

    }

    public void InitSign()
    {
        // Event 132's startTime is compared with today below to decide whether the next day can be
        // claimed yet.
        signEvent = player.gameEvents.Find(o => o.eventID == 132);

        int month = Tools.Now().Month;
        propDatas.Clear();
        extraConfig = null;
        List<SignRewardConfig> configs = Game.Data.GetSignRewardConfigs(Tools.Now());

        for (int i = 0; i < configs.Count; i++)
        {
            SignRewardConfig signReward = configs[i];
            PropInfo propInfo = new PropInfo();
            propInfo.propType = signReward.reward.propType;
            propInfo.ID = signReward.reward.ID;
            propInfo.config = signReward.reward.config;
            propInfo.amount = signReward.reward.amount;
            // Levels from signDays. For example, with signDays = 3, days 1-3 get 1 and day 4 gets
            // 0, or -1 if the event started today. Day 5 and later get -1.
            if (signReward.days <= player.signDays)
            {
                propInfo.level = 1;
            }
            else if (signReward.days == player.signDays + 1)
            {
                propInfo.level = -1;
                if (signEvent.startTime.Date != Tools.Now().Date)
                {
                    propInfo.level = 0;
                }
            }
            else
            {
                propInfo.level = -1;
            }
            propDatas.Add(propInfo);

            // The loop overwrites extraConfig on each match, so the last config listing this month
            // with bonus rewards wins.
            if (signReward.mouth.Contains(month) && signReward.extraReward.Count > 0)
            {
                extraConfig = signReward;
            }
        }

        // The list's Init takes objects, so the entries are copied into a List<object>.
        List<object> o1 = new List<object>();
        for (int i = 0; i < propDatas.Count; i++)
        {

            o1.Add(propDatas[i]);
        }
        m_SignList.Init(o1);

        m_Text[0].text = "";
        extraDatas.Clear();
        if (extraConfig != null)
        {
            m_Text[0].text = Game.Language.StringLoadValue(Game.Language.ConvertText("QianDaoQuanQinJiangLi"), new List<string> { extraConfig.days+"" });
            if (extraConfig.extraReward.Count > 0)
            {
                foreach (int key in extraConfig.extraReward.Keys)
                {
                    PropConfig propConfig = Game.Data.GetPropConfig(key);
                    PropInfo propInfo = propConfig.ConfigToInfo();
                    propInfo.propType = propConfig.type;
                    propInfo.amount = extraConfig.extraReward[key];

                    propInfo.level = -1;
                    // Bonus level: 1 once the month bonus is taken (signMouth == 1), 0 when enough
                    // days are signed, otherwise -1.
                    if (player.signMouth == 1)
                    {
                        propInfo.level = 1;
                    }
                    else if (player.signDays >= extraConfig.days)
                    {
                        propInfo.level = 0;
                    }
                    extraDatas.Add(propInfo);
                }
            }
        }

        MouthSign();
    }

    public void PropClicked(int index)
    {
        if (extraDatas.Count > index)
        {
            BoardCast.Instance.PropTip(extraDatas[index].ID);
        }
    }

    public void MouthSign()
    {
        for (int i = 0; i < m_PropList.Count; i++)
        {
            // Only as many slots as there are bonus items stay visible. For example, 2 items and 4
            // slots leave slots 2 and 3 hidden.
            m_PropList[i].gameObject.SetActive(extraDatas.Count > i);
            if (extraDatas.Count > i)
            {
                m_PropList[i].index = i;
                m_PropList[i].itemIntCB = PropClicked;
                m_PropList[i].Init(extraDatas[i]);
            }
        }

        // The bonus button and the counter only apply while the month bonus is not yet taken.
        m_Btn[1].gameObject.SetActive(player.signMouth == 0);
        if (player.signMouth == 0)
        {
            string daysStr = "";
            // The counter is green once every listed day is signed and red before that. For
            // example, 12/30 shows red and 30/30 shows green.
            daysStr += "<Color=" + (player.signDays >= propDatas.Count ? "#46c500" : "#ff4038") + ">";
            daysStr += player.signDays + "/" + propDatas.Count;
            daysStr += "</Color>";

            m_Text[1].text = Game.Language.StringLoadValue(Game.Language.ConvertText("YiQianDaoCiShu"), new List<string> { daysStr });
            m_Text[2].text = Game.Language.ConvertText("LingQu");
        }
        else if (player.signMouth == 1)
        {
            m_Text[1].text = Game.Language.ConvertText("YiLingQu");
        }
    }

    public void ItemClicked(int index)
    {
        if (propDatas.Count > index)
        {
            // A day at level 0 is requested as day number index+1 with type 1. Claimed or locked
            // days show a prop tip instead.
            if (propDatas[index].level == 0)
            {
                UILogic.Instance.Request_SignReward(index + 1, 1, SignReward);
            }
            else
            {
                BoardCast.Instance.PropTip(propDatas[index].ID);
            }
        }
    }

    public void ButtonClicked(int index)
    {
        Controller.Instance.sound.PlayClickSound();
        // mData maps the clicked tab index to the panel it stands for.
        PanelID id = m_ButtonList.mData[index];

        switch (id)
        {
            case PanelID.Panel_Shop:
                // The target panel id is stored in parameters before the panel is removed.
                parameters = new ArrayList();
                parameters.Add(id);
                RemovePanel();
                break;
            case PanelID.Panel_Sign:
                InitSign();
                break;
            default:

                break;
        }
    }

    public void OperationClicked(int index)
    {
        Operater operater = (Operater)index;
        switch (operater)
        {
            case Operater.ExtraReward:
                Controller.Instance.sound.PlayClickSound();
                // The claim is refused with a message until signDays reaches the bonus threshold,
                // so no request is sent early.
                if (player.signDays < extraConfig.days)
                {

                    BoardCast.Instance.BoardMessage("QianDaoTianShuBuZu", BoardType.Self);
                    return;
                }

                // Type 2 marks the bonus claim, and the day argument is the bonus threshold.
                UILogic.Instance.Request_SignReward(extraConfig.days, 2, SignReward);
                break;
            case Operater.Close:

                Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");

                parameters = new ArrayList();
                parameters.Add(PanelID.Panel_Main);
                RemovePanel();
                break;

            default:

                break;
        }
    }

    public void SignReward(ArrayList parameters)
    {
        // Reply layout: [0] error code, [1] day number, [2] type (1 day, 2 bonus), [3] whether to
        // show a reward tip.
        GenerError error = (GenerError)((int)parameters[0]); /* 错误 */
        if (error == GenerError.OK)
        {
            int day = (int)parameters[1];
            int type = (int)parameters[2];

            if (type == 1)
            {
                if (propDatas.Count > day - 1)
                {
                    // The event is fetched again, so a later check sees the updated start time for
                    // today's sign-in.
                    signEvent = player.gameEvents.Find(o => o.eventID == 132);
                    propDatas[day - 1].level = 1;
                    m_SignList.ItemUpdate(day - 1, propDatas[day - 1]);

                    // When a claimed day reaches the bonus threshold while the bonus is untaken,
                    // the bonus items become claimable. For example, with days = 28, claiming day
                    // 28 sets them to 0.
                    if (day >= extraConfig.days && player.signMouth == 0)
                    {
                        for (int i = 0; i < extraDatas.Count; i++)
                        {
                            extraDatas[i].level = 0;
                        }
                    }
                    MouthSign();

                    if ((bool)parameters[3])
                    {
                        // The tip is attached to the list item of the day just claimed.
                        Transform parent = m_SignList.csList[day - 1].transform;
                        GameObject tipGame = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1, parent, ResourceType.UI);
                        Tip_PropReward tip = tipGame.GetComponent<Tip_PropReward>();
                        tip.Init(player.LastReward());
                    }
                }

            }
            else if (type == 2)
            {

                // A successful bonus claim marks every bonus item as claimed.
                for (int i = 0; i < extraDatas.Count; i++)
                {
                    extraDatas[i].level = 1;
                }
                MouthSign();
                if ((bool)parameters[3])
                {
                    Transform parent = m_Btn[1].transform;
                    GameObject tipGame = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1, parent, ResourceType.UI);
                    Tip_PropReward tip = tipGame.GetComponent<Tip_PropReward>();
                    tip.Init(player.LastReward());
                }
            }
        }
    }
}
