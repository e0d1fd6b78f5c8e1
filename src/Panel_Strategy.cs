/*
 * Runs the barracks-style command screen, which has three parts. One part is a list of three timed
 * commands, of which only the entry named by the army event can be running; the other two are a
 * recruit section and a train section. InitPanel subscribes to the player's prop and event
 * updates, then builds all three parts. RemovePanel unsubscribes. Clicks send requests through
 * UILogic, and each reply handler rebuilds its part and may pop a reward tip. Recruiting and
 * training can each be done once per day: the button hides while the related event started today.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
//国政
public class Panel_Strategy : Panel
{
    /// <summary>
    /// Values passed to OperationClicked as ints.
    /// </summary>
    public enum Operater
    {
        Employe = 0,
        Training = 1,
        Close = 10,
    }

    public Image m_TitleImg;
    public Text[] m_Text;
    public Image[] m_Img;
    public Button[] m_Btn;
    /// <summary>
    /// Notice markers for the army command, recruiting and training, in that order, switched by
    /// OnEventUpdate.
    /// </summary>
    public Image[] mNotice;

    public Item_PolicyList m_PolicyList;

    /// <summary>
    /// The three command entries built by InitPolicyData; their ticker values drive PolicyClicked.
    /// </summary>
    public List<PolicyData> policyDatas;

    public override void InitPanel()
    {
        base.InitPanel();
        if (!inited)
        {
            inited = true;

            m_Text[0].color = ColorDefine.colorWhiteText;
            m_Text[1].color = ColorDefine.colorWhiteText;
            m_Text[3].color = ColorDefine.colorWhiteText;
            m_Text[4].color = ColorDefine.colorWhiteText;
            m_Text[6].color = ColorDefine.colorBlackText;

            m_Text[2].color = ColorDefine.colorGrayText;
            m_Text[5].color = ColorDefine.colorGrayText;

            m_PolicyList.itemIntCB = PolicyClicked;

            m_Btn[0].onClick.AddListener(delegate { this.OperationClicked((int)Operater.Close); });
            m_Btn[1].onClick.AddListener(delegate { this.OperationClicked((int)Operater.Employe); });
            m_Btn[2].onClick.AddListener(delegate { this.OperationClicked((int)Operater.Training); });
            policyDatas = new List<PolicyData>();

        }
        m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Title_BingYing", m_TitleImg);
        m_Img[0].sprite = Game.Resource.LoadSprite(SpriteType.Text, "Label_FaBuJunLing", m_Img[0]);
        m_Img[2].sprite = Game.Resource.LoadSprite(SpriteType.Text, "Label_YiZhaoMu", m_Img[2]);
        m_Img[4].sprite = Game.Resource.LoadSprite(SpriteType.Text, "Label_YiXunLian", m_Img[4]);
        // The player events are subscribed each time the panel is initialised, and RemovePanel
        // removes the same handlers. Keeping the two calls paired prevents handlers from stacking.
        player.OnPropUpdate += this.PropUpdate;
        player.OnEventUpdate += this.OnEventUpdate;
        // -1 works as the argument here because the handler ignores the event id and refreshes all
        // markers.
        OnEventUpdate(-1);
        InitPolicyData();
        InitEmploye();
        InitTraining();
    }
    public override void ShowPanel()
    {
        base.ShowPanel();

    }
    public override void RemovePanel() /* 移除 */
    {
        player.OnPropUpdate -= this.PropUpdate;
        player.OnEventUpdate -= this.OnEventUpdate;
        base.RemovePanel();
    }
    public override void HidePanel() /* 隐藏 */
    {
        base.HidePanel();
    }
    public override void OnTimeUpdate(float deltaTime)
    {

    }

    public void OnEventUpdate(int eventID)
    {
        // Each marker reflects the player's notice state for its event, whatever event triggered
        // the update.
        mNotice[0].enabled = player.EventNotice((int)EventID.USER_ARMY);
        mNotice[1].enabled = player.EventNotice((int)EventID.USER_SOLDIER);
        mNotice[2].enabled = player.EventNotice((int)EventID.TRAIN_SOLDIER);
    }

    public void InitPolicyData()
    {
        GameEvent userArmyEvent = player.gameEvents.Find(o => o.eventID == (int)EventID.USER_ARMY);
        if (userArmyEvent == null)
        {
            Debug.LogError("找不到事件： " + UserAttribute.TimeArmy);
        }
        policyDatas.Clear();
        List<object> os = new List<object>();
        // Command ids 210 to 212 become three entries. When the army event has a nonzero
        // startTicker, the entry equal to its keyID gets that ticker and the others get -1. When
        // startTicker is 0, every entry gets 0. For example, with keyID 211 running, the tickers
        // are -1, ticker, -1.
        for (int i = 210; i <= 212; i++)
        {
            PolicyData data = new PolicyData();
            data.policyID = (CommandType)i;
            if (userArmyEvent.startTicker != 0)
            {
                if (userArmyEvent.keyID == i)
                {
                    data.ticker = userArmyEvent.startTicker;
                }
                else
                {
                    data.ticker = -1;
                }
            }
            else
            {
                data.ticker = 0;
            }
            policyDatas.Add(data);
            os.Add(data);
        }
        m_PolicyList.Init(os);

        // The army notice marker is moved onto the running command's button, so it sits beside the
        // command that can be ended.
        int index = policyDatas.FindIndex(o => o.ticker > 0);
        if (index != -1)
        {
            mNotice[0].transform.SetParent(((Item_Policy)m_PolicyList.csList[index]).mBtn.transform);
            mNotice[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-6, 20);
        }
    }

    public void PolicyClicked(int index)
    {
        if (policyDatas.Count > index)
        {
            int ticker = policyDatas[index].ticker;
            // Ticker meanings: -1 means another command is running, so the click does nothing. 0
            // means the command can be started. Any other value means the command is running.
            switch (ticker)
            {
                case -1:

                    break;
                case 0:
                    Controller.Instance.sound.PlayUISound("Sound_FaBu.mp3");
                    UILogic.Instance.Request_CommandStart((int)policyDatas[index].policyID, CommandStart);
                    break;
                default:
                    Controller.Instance.sound.PlayClickSound();
                    // A running command can only be ended on a later date than the one it started.
                    // A command started yesterday can be ended; one started today only plays the
                    // click sound.
                    DateTime time = Tools.GetTime(policyDatas[index].ticker.ToString());
                    if (time.Date != Tools.Now().Date)
                    {
                        UILogic.Instance.Request_CommandEnd((int)policyDatas[index].policyID, CommandEnd);
                    }
                    break;
            }

        }
    }

    public void CommandStart(ArrayList parameters)
    {
        InitPolicyData();
    }

    public void CommandEnd(ArrayList parameters)
    {
        // A first element of 0 means success; the second element is read into id.
        if ((int)parameters[0] == 0)
        {
            int id = (int)parameters[1];

            // The running entry is found before InitPolicyData rebuilds the list, while
            // policyDatas still holds the old ticker. The tip can then be anchored to that
            // command's button.
            int index = policyDatas.FindIndex(o => o.ticker > 0);

            if ((bool)parameters[2] && index != -1)
            {
                Transform parent = ((Item_Policy)m_PolicyList.csList[index]).mBtn.transform;
                GameObject tipGame = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1, parent, ResourceType.UI);
                Tip_PropReward tip = tipGame.GetComponent<Tip_PropReward>();
                tip.Init(player.LastReward());
            }
        }
        // The list is rebuilt whether or not the reply succeeded.
        InitPolicyData();
    }

    public void InitEmploye()
    {
        // The section icon is taken from prop config 4.
        m_Img[1].sprite = Game.Resource.LoadSprite(SpriteType.Item, Game.Data.GetPropConfig(4).sprite, m_Img[1]);
        // Shows the player's current soldier amount.
        m_Text[0].text = Game.Language.ConvertText("DangQianShiBing") + ": " + player.PropAmount((int)PropType.soldierValue);
        string propStr = "";

        EventConfig config = Game.Data.GetEventConfig((int)EventID.USER_SOLDIER);
        if (config.propReward.Count > 0)
        {
            int i = 0;
            // Rewards are joined as name*amount with commas and no trailing comma. For example,
            // two rewards give "A*100,B*5".
            foreach (int key in config.propReward.Keys)
            {
                
                PropConfig propConfig = Game.Data.GetPropConfig(key);

                propStr += Game.Language.ConvertText(propConfig.name) + "*" + config.propReward[key];
                if (i != config.propReward.Count - 1)
                    propStr += ",";
                i++;

            }
        }
        m_Text[1].text = Game.Language.StringLoadValue(Game.Language.ConvertText("YuJiZhaoMuShuLiang"), new List<string> { propStr });
        m_Text[2].text = Game.Language.ConvertText("ZhaoMu");

        GameEvent gameEvent = player.gameEvents.Find(o => o.eventID == (int)EventID.USER_SOLDIER);

        // If the recruit event started today, the button is hidden and the done label is shown.
        // Otherwise, including when the event never started, the button is shown.
        if (gameEvent.startTicker != 0)
        {
            if (gameEvent.startTime.Date == Tools.Now().Date)
            {
                m_Btn[1].gameObject.SetActive(false);
                m_Img[2].gameObject.SetActive(true);
            }
            else
            {
                m_Btn[1].gameObject.SetActive(true);
                m_Img[2].gameObject.SetActive(false);
            }
        }
        else
        {
            m_Btn[1].gameObject.SetActive(true);
            m_Img[2].gameObject.SetActive(false);
        }
    }

    public void InitTraining()
    {
        // The training section follows the same pattern as InitEmploye, using prop config 7, the
        // train event and m_Btn[2]/m_Img[4].
        m_Img[3].sprite = Game.Resource.LoadSprite(SpriteType.Item, Game.Data.GetPropConfig(7).sprite, m_Img[3]);

        string propStr = "";
        EventConfig config = Game.Data.GetEventConfig((int)EventID.TRAIN_SOLDIER);
        if (config.propReward.Count > 0)
        {
            int i = 0;
            foreach (int key in config.propReward.Keys)
            {
                PropConfig propConfig = Game.Data.GetPropConfig(key);

                propStr += Game.Language.ConvertText(propConfig.name) + "*" + config.propReward[key];
                if (i != config.propReward.Count - 1)
                    propStr += ",";
                i++;

            }
        }
        // Shows the player's current training degree.
        m_Text[3].text = Game.Language.ConvertText("DangQianXunLianDu") + ": " + player.PropAmount((int)PropType.trainDegree);
        m_Text[4].text = Game.Language.StringLoadValue(Game.Language.ConvertText("YuJiHuoDeXunLianDu"), new List<string> { propStr });
        m_Text[5].text = Game.Language.ConvertText("XunLian");
        m_Text[6].text = Game.Language.ConvertText("JunLingTiShi");
        GameEvent gameEvent = player.gameEvents.Find(o => o.eventID == (int)EventID.TRAIN_SOLDIER);

        // The training button is hidden and its done label shown only when the training event
        // started today.
        if (gameEvent.startTicker != 0)
        {
            if (gameEvent.startTime.Date == Tools.Now().Date)
            {
                m_Btn[2].gameObject.SetActive(false);
                m_Img[4].gameObject.SetActive(true);
            }
            else
            {
                m_Btn[2].gameObject.SetActive(true);
                m_Img[4].gameObject.SetActive(false);
            }
        }
        else
        {
            m_Btn[2].gameObject.SetActive(true);
            m_Img[4].gameObject.SetActive(false);
        }
    }

    public void OperationClicked(int index)
    {
        Operater operater = (Operater)index;
        switch (operater)
        {
            case Operater.Employe:
                Controller.Instance.sound.PlayClickSound();
                // The event id is sent, and SoldierEmploye handles the reply.
                UILogic.Instance.Request_SoldierEmploye((int)EventID.USER_SOLDIER, SoldierEmploye);
                break;
            case Operater.Training:
                Controller.Instance.sound.PlayClickSound();
                // The training event id is sent, and SoldierTraining handles the reply.
                UILogic.Instance.Request_SoldierTraining((int)EventID.TRAIN_SOLDIER, SoldierTraining);
                break;
            case Operater.Close:

                Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");

                RemovePanel();
                break;
            default:

                break;
        }
    }

    public void PropUpdate(int propID)
    {
        // Only the section that shows the changed prop is rebuilt; other prop ids are ignored.
        if (propID == (int)PropType.soldierValue)
        {
            InitEmploye();
        }
        else if (propID == (int)PropType.trainDegree)
        {
            InitTraining();
        }
    }

    public void SoldierEmploye(ArrayList parameters)
    {
        // The section is refreshed before the error check, so the button state matches the server
        // state even when the request fails.
        InitEmploye();
        GenerError error = (GenerError)((int)parameters[0]); /* 错误 */
        if (error == GenerError.OK)
        {
            // The third element says whether to pop a reward tip. The tip is anchored to m_Img[2],
            // the label shown after recruiting today.
            if ((bool)parameters[2])
            {
                Transform parent = m_Img[2].transform;
                GameObject tipGame = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1, parent, ResourceType.UI);
                Tip_PropReward tip = tipGame.GetComponent<Tip_PropReward>();
                tip.Init(player.LastReward());
            }

        }
    }

    public void SoldierTraining(ArrayList parameters)
    {
        // The section is refreshed first, for the same reason as in SoldierEmploye.
        InitTraining();
        GenerError error = (GenerError)((int)parameters[0]); /* 错误 */
        if (error == GenerError.OK)
        {
            if ((bool)parameters[2])
            {
                // The tip is anchored to m_Img[4], the label shown after training today.
                Transform parent = m_Img[4].transform;
                GameObject tipGame = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1, parent, ResourceType.UI);
                Tip_PropReward tip = tipGame.GetComponent<Tip_PropReward>();
                tip.Init(player.LastReward());
            }

        }
    }
}
