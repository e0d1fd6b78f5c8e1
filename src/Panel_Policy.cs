/*
 * Drives a panel with three parts: policies that can be published and later collected, a lawsuit
 * action limited by a remaining count, and a lottery with free, single and ten-draw options.
 * InitPanel wires buttons once, then rebuilds all three parts from the player's game events. It
 * also subscribes OnEventUpdate, which RemovePanel unsubscribes. Each action sends a UILogic
 * request with a callback in this panel. The callbacks rebuild their part and, when the reply
 * reports success with a true result, attach a reward tip to the triggering button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Policy : Panel
{
    public Image m_TitleImg;
    public Text[] m_Text;
    public Image[] m_Img;
    public Button[] m_Btn;
    public Image[] mNotice;
    public Item_PolicyList m_PolicyList;
    public Item_Cost m_OnceCost;
    public Item_Cost m_DozenCost;

    /// <summary>
    /// Holds one entry per command type from _PoliceCampaign to _Escort in that order, so an item
    /// index reported by m_PolicyList maps straight to an entry here.
    /// </summary>
    public List<PolicyData> policyDatas;

    private EventConfig onceEvent;
    private EventConfig dozenEvent;

    private System.DateTime lotteryFreeTime = new System.DateTime();//免费抽奖时间


    public enum Operater
    {
        Proceeding,//断案
        Free,//免费抽奖
        Once,//抽奖1次
        Multiple,//抽奖10次
        Close = 10,//关闭
    }

    public override void InitPanel()
    {
        base.InitPanel();
        if (!inited)
        {
            inited = true;

            m_Text[0].color = ColorDefine.colorBlackText;
            m_Text[1].color = ColorDefine.colorBlackText;
            m_Text[3].color = ColorDefine.colorBlackText;
            m_Text[4].color = ColorDefine.colorBlackText;
            m_Text[7].color = ColorDefine.colorWhiteText;

            m_Text[2].color = ColorDefine.colorGrayText;
            m_Text[5].color = ColorDefine.colorGrayText;
            m_Text[6].color = ColorDefine.colorGrayText;
            m_Text[8].color = ColorDefine.colorGrayText;

            languageList = new List<string>();
            languageList.Add("商店");

            // The policy list reports clicks by item index, and PolicyClicked uses that index
            // directly on policyDatas.
            m_PolicyList.itemIntCB = PolicyClicked;

            m_Btn[0].onClick.AddListener(delegate { OperationClicked((int)Operater.Close); });
            m_Btn[1].onClick.AddListener(delegate { OperationClicked((int)Operater.Proceeding); });
            m_Btn[2].onClick.AddListener(delegate { OperationClicked((int)Operater.Free); });
            m_Btn[3].onClick.AddListener(delegate { OperationClicked((int)Operater.Once); });
            m_Btn[4].onClick.AddListener(delegate { OperationClicked((int)Operater.Multiple); });

            policyDatas = new List<PolicyData>();

            // The cost configs for the single draw and the ten draw are fetched once; InitLottery
            // and OperationClicked both read their propCost tables.
            onceEvent = Game.Data.GetEventConfig(119);
            dozenEvent = Game.Data.GetEventConfig(123);

            // The ten-draw button starts hidden on first initialization.
            m_Btn[4].gameObject.SetActive(false);
        }

        m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Title_ZhengTing", m_TitleImg);
        m_Img[0].sprite = Game.Resource.LoadSprite(SpriteType.Text, "Label_FaBuZhengLing", m_Img[0]);

        InitPolicyData();
        InitPorceeding();
        InitLottery();

        // The subscription made on each InitPanel is balanced by the unsubscribe in RemovePanel.
        // The direct call with -1 sets the notice badges at once rather than waiting for an event.
        player.OnEventUpdate += OnEventUpdate;
        OnEventUpdate(-1);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
    }

    public override void RemovePanel()
    {
        player.OnEventUpdate -= OnEventUpdate;
        base.RemovePanel();
    }

    public override void HidePanel()
    {
        base.HidePanel();
    }

    public override void OnTimeUpdate(float deltaTime)
    {

    }

    public void OnEventUpdate(int eventID)
    {
        // The eventID argument is not read; all three badges are recomputed from the player's
        // notice flags on each update.
        mNotice[0].enabled = player.EventNotice(91);//可发布政令
        mNotice[1].enabled = player.EventNotice(114);//可起诉
        mNotice[2].enabled = player.EventNotice(116);//可免费抽奖
    }

    #region 政令
    /// <summary>
    /// 初始化政令
    /// </summary>
    public void InitPolicyData()
    {
        // A single timer event holds the state of every policy: startTicker is 0 while none runs,
        // and otherwise keyID names the running command.
        GameEvent gameEvent = player.gameEvents.Find(o => o.eventID == (int)UserAttribute.TimeArmy);
        if (gameEvent == null)
        {
            Debug.LogError("找不到事件： " + UserAttribute.TimeArmy);
        }

        policyDatas.Clear();
        List<object> list = new List<object>();
        for (int i = (int)CommandType._PoliceCampaign; i <= (int)CommandType._Escort; i++)
        {
            PolicyData policyData = new PolicyData();
            policyData.policyID = (CommandType)i;

            // Each entry gets one of three tickers. It is 0 when the command can be published,
            // startTicker for the running command, and -1 for every other command while one runs.
            // For example, if keyID equals the third command type, that entry holds startTicker
            // and all the others hold -1.
            if (gameEvent.startTicker != 0 )
            {
                if (gameEvent.keyID == i)
                {
                    policyData.ticker = gameEvent.startTicker;
                }
                else
                {
                    policyData.ticker = -1;
                }
            }
            else
            {
                policyData.ticker = 0;
            }

            policyDatas.Add(policyData);
            list.Add(policyData);
        }

        // The list receives the same objects as policyDatas in the same order, which keeps item
        // indices and data indices aligned.
        m_PolicyList.Init(list);

        //通知
        int index = policyDatas.FindIndex(o => o.ticker > 0);
        // The notice badge is moved onto the button of the first running policy, offset (-6, 20)
        // from its anchor; with no running policy it stays where it was.
        if (index != -1)
        {
            mNotice[0].transform.SetParent((m_PolicyList.csList[index] as Item_Policy).mBtn.transform);
            mNotice[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-6, 20);
        }
    }

    /// <summary>
    /// 政令点击
    /// </summary>
    public void PolicyClicked(int index)
    {
        // Indices beyond the list are ignored, and a ticker of -1 (another policy running) makes
        // the click do nothing.
        if (policyDatas.Count > index)
        {
            int ticker = policyDatas[index].ticker;
            if (ticker != -1)
            {
                if (ticker == 0)
                {
                    Controller.Instance.sound.PlayUISound("Sound_FaBu.mp3");
                    UILogic.Instance.Request_CommandStart((int)policyDatas[index].policyID, CommandStart);
                }
                else
                {
                    Controller.Instance.sound.PlayClickSound();
                    DateTime t_time = Tools.GetTime(policyDatas[index].ticker.ToString());
                    // The ticker is turned into a DateTime through its string form. Collection is
                    // requested only when that date differs from today's, so a policy started
                    // today can't be collected the same day.
                    if (t_time.Date != Tools.Now().Date)
                    {
                        UILogic.Instance.Request_CommandEnd((int)policyDatas[index].policyID, CommandEnd);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 发布政令返回
    /// </summary>
    public void CommandStart(ArrayList parameters)
    {
        // Rebuilding from the player's events shows the newly running policy and moves the badge
        // onto it.
        InitPolicyData();
    }

    /// <summary>
    /// 领取政令返回
    /// </summary>
    public void CommandEnd(ArrayList parameters)
    {
        // The reply holds the error code at [0], a list id at [1] and at [2] whether a reward was
        // granted.
        if ((int)parameters[0] == (int)GenerError.Succeed)
        {
            bool result = (bool)parameters[2];
            int listID = (int)parameters[1];

            // The running entry is found before InitPolicyData rebuilds the list, so the tip
            // attaches to the policy that was just collected.
            int index = policyDatas.FindIndex(o => o.ticker > 0);
            if (result && index != -1)
            {
                Transform parentTF = ((m_PolicyList.csList[index] as Item_Policy).mBtn).transform;
                Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1, parentTF, ResourceType.UI).GetComponent<Tip_PropReward>().Init(player.LastReward());
            }
        }

        InitPolicyData();
    }
    #endregion

    #region 断案
    /// <summary>
    /// 初始化断案
    /// </summary>
    public void InitPorceeding()
    {
        GameEvent gameEvent = player.gameEvents.Find(o => o.eventID == (int)UserAttribute.TimeProceeding);
        if (gameEvent == null)
        {
            Debug.LogError("找不到事件： " + UserAttribute.TimeProceeding);
        }

        m_Text[0].text = Game.Language.ConvertText("ChuLiSuSong");
        // Shows the remaining lawsuit count as current over maximum, for example "3/5".
        m_Text[1].text = Game.Language.ConvertText("ShengYuSuSong") + ": " + gameEvent.currentAmount + "/" + gameEvent.maxAmount;
        m_Text[2].text = Game.Language.ConvertText("DuanAn");
    }


    #endregion

    #region 抽奖
    /// <summary>
    /// 初始化抽奖
    /// </summary>
    public void InitLottery()
    {
        m_Text[3].text = Game.Language.ConvertText("ZhongJinQiuXian");
        m_Text[4].text = Game.Language.ConvertText("ZhongJinQiuXian_MiaoShu");

        m_Text[5].text = Game.Language.ConvertText("MianFeiQiuXian");
        m_Text[6].text = Game.Language.ConvertText("ZhongJinQiuXian");

        GameEvent gameEvent = player.gameEvents.Find(o => o.eventID == (int)UserAttribute.TimeLottery);

        m_Text[7].transform.parent.gameObject.SetActive(false);
        // The free-draw button shows only when the last free draw's start time is on an earlier
        // day. The time must both differ from today's date and lie before now, so any time today
        // or on a future day hides the button.
        m_Btn[2].gameObject.SetActive(gameEvent.startTime.Date != Tools.Now().Date && gameEvent.startTime < Tools.Now());

        m_OnceCost.gameObject.SetActive(false);
        // Only the first prop in the cost table is shown, because the loop breaks after one item;
        // a null config or an empty table leaves the cost widget hidden.
        if (onceEvent != null)
        {
            foreach (int key in onceEvent.propCost.Keys)
            {
                PropData propData = new PropData();
                propData.propID = key;
                propData.propAmount = onceEvent.propCost[key];
                // lastNumber carries the player's current holding of the prop, shown beside the
                // required amount.
                propData.lastNumber = player.PropAmount(propData.propID);
                m_OnceCost.gameObject.SetActive(true);
                m_OnceCost.Init(propData);
                break;
            }
        }

        m_Text[8].text = Game.Language.ConvertText("QiuXianShiLian");

        m_DozenCost.gameObject.SetActive(false);
        if (dozenEvent != null)
        {
            foreach (int key in dozenEvent.propCost.Keys)
            {
                PropData propData = new PropData();
                propData.propID = key;
                propData.propAmount = dozenEvent.propCost[key];
                propData.lastNumber = player.PropAmount(propData.propID);
                m_DozenCost.gameObject.SetActive(true);
                m_DozenCost.Init(propData);
                break;
            }
        }
    }
    #endregion

    public void OperationClicked(int index)
    {
        Operater t_operater = (Operater)index;

        switch (t_operater)
        {
            case Operater.Proceeding:
                GameEvent t_gameEvent = player.gameEvents.Find(o => o.eventID == (int)UserAttribute.TimeProceeding);
                if (t_gameEvent != null)
                {
                    // When no lawsuits remain (current amount 0 or less) a message is broadcast;
                    // otherwise ProceedingEnd is requested.
                    if (t_gameEvent.currentAmount <= 0)
                    {
                        BoardCast.Instance.BoardMessage("SuSong_CuoWu_1", BoardType.Self);
                    }
                    else
                    {
                        Controller.Instance.sound.PlayUISound("Sound_DuanAn.mp3");
                        UILogic.Instance.Request_ProceedingEnd((int)UserAttribute.TimeProceeding, ProceedingEnd);
                    }
                }
                else
                {
                    Debug.LogError("找不到事件： " + UserAttribute.TimeProceeding);
                }
                break;
            case Operater.Free:
                Controller.Instance.sound.PlayClickSound();
                UILogic.Instance.Request_LotteryFree(LotteryFree);
                break;
            case Operater.Once:
                Controller.Instance.sound.PlayClickSound();
                // Every prop in the cost table is checked, not just the one displayed. The first
                // shortfall is reported and the method returns before any request is sent.
                foreach (int id in onceEvent.propCost.Keys)
                {
                    if (player.PropAmount(id) < onceEvent.propCost[id])
                    {
                        BoardCast.Instance.ShortOfResource(id);
                        return;
                    }
                }
                // The argument is the draw count: 1 here and 10 for the ten draw. LotteryBuy gets
                // it back in parameters[1] to pick the button for the tip.
                UILogic.Instance.Request_LotteryBuy(1, LotteryBuy);
                break;
            case Operater.Multiple:
                Controller.Instance.sound.PlayClickSound();
                foreach (int id in dozenEvent.propCost.Keys)
                {
                    if (player.PropAmount(id) < dozenEvent.propCost[id])
                    {
                        BoardCast.Instance.ShortOfResource(id);
                        return;
                    }
                }
                UILogic.Instance.Request_LotteryBuy(10, LotteryBuy);
                break;
            case Operater.Close:
                Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
                RemovePanel();
                break;
        }
    }

    /// <summary>
    /// 断案返回
    /// </summary>
    public void ProceedingEnd(ArrayList parameters)
    {
        // The lawsuit section is refreshed before the result is read, so the remaining count
        // updates whatever the outcome.
        InitPorceeding();

        if ((int)parameters[0] == (int)GenerError.Succeed)
        {
            bool result = (bool)parameters[2];
            if (result)
            {
                Transform parentTF = m_Btn[1].transform;
                Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1, parentTF, ResourceType.UI).GetComponent<Tip_PropReward>().Init(player.LastReward());
            }
        }
    }

    /// <summary>
    /// 免费抽奖返回
    /// </summary>
    public void LotteryFree(ArrayList parameters)
    {
        // The lottery section is refreshed first, so the free button and the cost holdings reflect
        // the new state whatever the outcome.
        InitLottery();

        if ((int)parameters[0] == (int)GenerError.Succeed)
        {
            int freeNumber = (int)parameters[1];
            bool result = (bool)parameters[2];
            if (result)
            {
                Transform parentTF = m_Btn[2].transform;
                Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1, parentTF, ResourceType.UI).GetComponent<Tip_PropReward>().Init(player.LastReward());
            }
        }
    }

    /// <summary>
    /// 抽单次、抽多次返回
    /// </summary>
    public void LotteryBuy(ArrayList parameters)
    {
        InitLottery();

        if ((int)parameters[0] == (int)GenerError.Succeed)
        {
            int drawAmount = (int)parameters[1];
            bool result = (bool)parameters[2];
            if (result)
            {
                Transform parentTF = null;
                // A count of 1 anchors the tip to the single-draw button, and 10 anchors it to the
                // ten-draw button.
                if (drawAmount == 1)
                {
                    parentTF = m_Btn[3].transform;
                }
                else if (drawAmount == 10)
                {
                    parentTF = m_Btn[4].transform;
                }
                Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1, parentTF, ResourceType.UI).GetComponent<Tip_PropReward>().Init(player.LastReward());
            }
        }
    }

}
