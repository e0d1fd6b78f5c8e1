/*
 * Runs a staged production page for one GameEvent. Init collects the event's configs that reward
 * exactly one prop into index-aligned lists. The Start step lists those props, and picking one
 * fills the material list and description. Create sends a request whose callback hands the event
 * ID back through createCB. If the event already has a start ticker, Init resumes in the During
 * step, where TimeLeft ticks once a second until it switches to Finish. Increase opens a speed-up
 * tip whose answer comes back into OperaterClicked, and Confirm and Finish both request the
 * reward. Init must run before any handler, because it allocates every list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Page_Create : MonoBehaviour
{
    /// <summary>
    /// Called with myData.eventID after a successful create or reward response, so the owner can
    /// react to the changed event.
    /// </summary>
    public CallbackWithInt createCB;

    public Image[] m_TitleImg;

    /// <summary>
    /// Init colours indexes 0 to 5, so at least six entries are needed. Index 0 holds the
    /// description, 1 the duration, 3 the countdown or finished text, 4 the in-progress prop name
    /// and 5 the claim label.
    /// </summary>
    public Text[] mText;
    /// <summary>
    /// Init binds entries 0 to 3 to Operater.Start, Create, Increase and Finish in that order, so
    /// at least four are needed.
    /// </summary>
    public Button[] mBtn;

    public Slider mSlider;

    /// <summary>
    /// One transform per Step value. StepClicked activates only the one whose index matches, and
    /// the slider is moved under the During or Finish transform.
    /// </summary>
    public Transform[] mStepTrans;

    public Item_PropList m_PropList;
    public Item_MaterialList m_MaterialList;


    public GameEvent myData;

    /// <summary>
    /// After Init, this holds only configs with a single reward prop, so index i here and in
    /// propDatas describe the same product.
    /// </summary>
    List<EventConfig> goodDatas;

    /// <summary>
    /// For products, unlockCost.propAmount holds how many the player owns and lastNumber the amount
    /// the config rewards. This is the reverse of materialDatas.
    /// </summary>
    public List<PropInfo> propDatas;
    /// <summary>
    /// Costs of the currently selected product. unlockCost.propAmount is the required amount and
    /// lastNumber the owned amount.
    /// </summary>
    List<PropInfo> materialDatas;

    PlayerData player;

    bool inited;

    /// <summary>
    /// Values double as indexes into mStepTrans.
    /// </summary>
    enum Step
    {
        Begining = 0,

        Start,
        During,
        Finish,
    }

    /// <summary>
    /// Confirm and Cancel arrive through a speed-up tip's removeCB rather than a button. Cancel has
    /// no case in the switch, so it does nothing.
    /// </summary>
    enum Operater
    {
        Start = 0,

        Create,
        Increase,
        Finish,

        Confirm = 11,
        Cancel,
    }

    /// <summary>
    /// Maps each listed config's eventID to its reward prop ID; the During step uses it to name the
    /// prop in production. Add throws ArgumentException if two single-reward configs share an
    /// eventID.
    /// </summary>
    Dictionary<int, int> eventIDToPropID;

    /// <summary>
    /// Assigned only in Init when the event already has a start ticker. TimeLeft and Increase
    /// measure elapsed seconds from it.
    /// </summary>
    DateTime startTime;

    /// <summary>
    /// Rebuilt on each Increase and read by Confirm to check that the player can pay.
    /// </summary>
    List<PropData> speedUpCost;

    /// <summary>
    /// Can be called repeatedly. The guarded block wires listeners and allocates collections once,
    /// and the rest reloads all data for the given event on every call.
    /// </summary>
    public void Init(GameEvent gameEvent)
    {
        // Runs only on the first call, so listeners are not stacked on later Inits.
        if(!inited)
        {
            inited = true;

            mSlider.interactable = false;

            m_PropList.itemIntCB = PropClicked;
            m_MaterialList.itemIntCB = MaterialClicked;



            mText[0].color = Color.white;
            mText[1].color = ColorDefine.colorYellowText;
            mText[2].color = ColorDefine.colorGrayText;
            mText[3].color = ColorDefine.colorWhiteText;
            mText[4].color = ColorDefine.colorWhiteText;
            mText[5].color = ColorDefine.colorGrayText;

            mBtn[0].onClick.AddListener(delegate
            {
                OperaterClicked((int)Operater.Start);
            });
            mBtn[1].onClick.AddListener(delegate
            {
                OperaterClicked((int)Operater.Create);
            });
            mBtn[2].onClick.AddListener(delegate
            {
                OperaterClicked((int)Operater.Increase);
            });
            mBtn[3].onClick.AddListener(delegate
            {
                OperaterClicked((int)Operater.Finish);
            });

            materialDatas = new List<PropInfo>();
            goodDatas = new List<EventConfig>();
            propDatas = new List<PropInfo>();
            eventIDToPropID = new Dictionary<int, int>();
            speedUpCost = new List<PropData>();
        }

        myData = gameEvent;

        // Event ID 94 selects one title label and every other event the other; both title images
        // get the same sprite.
        this.m_TitleImg[0].sprite = Game.Resource.LoadSprite(SpriteType.Text, gameEvent.eventID == 94 ? "Label_DuanZaoZhuangBei" : "Label_ShengChanShangPin", this.m_TitleImg[0]);
        this.m_TitleImg[1].sprite = Game.Resource.LoadSprite(SpriteType.Text, gameEvent.eventID == 94 ? "Label_DuanZaoZhuangBei" : "Label_ShengChanShangPin", this.m_TitleImg[1]);

        player = UILogic.Instance.GetPlayer();

        // Cleared because Init can be called again for a different event.
        eventIDToPropID.Clear();
        propDatas.Clear();
        // goodDatas is replaced by a copy, and after the loop the configs whose reward holds more
        // than one prop are removed from it, so its indexes match propDatas in the same order.
        goodDatas = new List<EventConfig>(Game.Data.GetEventConfigs(gameEvent.eventID));
        for (int i = 0; i < goodDatas.Count; i++)
        {
            // Configs with zero or several reward props are skipped, so this foreach runs exactly
            // once per kept config.
            if(goodDatas[i].propReward.Count == 1)
            {
                foreach (var item in goodDatas[i].propReward.Keys)
                {
                    PropConfig propCfg = Game.Data.GetPropConfig(item);

                    PropInfo propInfo = propCfg.ConfigToInfo();

                    propInfo.propType = propCfg.type;
                    propInfo.amount = this.player.PropAmount(propInfo.ID);

                    // These four prop types are counted with EquipAmount, and every other type
                    // with PropAmount.
                    if (propInfo.propType == 51 || propInfo.propType == 61 || propInfo.propType == 62 || propInfo.propType == 63)
                    {
                        propInfo.amount = this.player.EquipAmount(propInfo.ID);
                    }
                    else
                    {
                        propInfo.amount = this.player.PropAmount(propInfo.ID);
                    }

                    // For example, owning 3 of a prop that the config rewards 2 of gives
                    // propAmount 3 and lastNumber 2.
                    propInfo.unlockCost = new PropData();
                    propInfo.unlockCost.propID = propInfo.ID;
                    propInfo.unlockCost.propAmount = propInfo.amount;
                    propInfo.unlockCost.lastNumber = goodDatas[i].propReward[item];

                    propDatas.Add(propInfo);
                    eventIDToPropID.Add(goodDatas[i].eventID, item);
                }
            }           
        }

        goodDatas.RemoveAll(cfg => cfg.propReward.Count != 1);

        // A zero start ticker means nothing is being produced, so the first step is shown.
        // Otherwise the countdown resumes from the event's saved start time.
        if (myData.startTicker == 0)
        {
            StepClicked(0);
        }
        else
        {
            startTime = myData.startTime;
            StepClicked(2);
        }                
    }

    /// <summary>
    /// Stops the TimeLeft repeat started in the During step.
    /// </summary>
    public void Recycle()
    {
        CancelInvoke();
    }

    /// <summary>
    /// Copies propDatas into the list widget and selects the first entry. When there are no
    /// products, the selection marker is hidden instead.
    /// </summary>
    public void InitPropList()
    {
        List<object> propObjs = new List<object>();
        for (int i = 0; i < propDatas.Count; i++)
        {
            propObjs.Add(propDatas[i]);
        }
        m_PropList.Init(propObjs);
        if(propObjs.Count>0)
        {
            m_PropList.ItemClicked(0);
        }
        else
        {
            if (m_PropList.selectTarget != null)
            {
                m_PropList.selectTarget.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Boxes materialDatas as objects for the list widget; called from PropClicked after the list
    /// is rebuilt.
    /// </summary>
    public void InitMaterialList()
    {
        List<object> matObjs = new List<object>();
        for (int i = 0; i < materialDatas.Count; i++)
        {
            matObjs.Add(materialDatas[i]);
        }

        m_MaterialList.Init(matObjs);
    }

    /// <summary>
    /// Rebuilds the material list from the selected config's propCost, reading the player's current
    /// stock of each, then refreshes the description and timing through InitProp.
    /// </summary>
    public void PropClicked(int index)
    {
        // Guards both lists before indexing into them.
        if (goodDatas.Count > index && propDatas.Count > index)
        {
            materialDatas.Clear();

            foreach (var item in goodDatas[index].propCost.Keys)
            {
                PropConfig propCfg = Game.Data.GetPropConfig(item);

                PropInfo propInfo = propCfg.ConfigToInfo();

                propInfo.propType = propCfg.type;
                propInfo.amount = this.player.PropAmount(propInfo.ID);

                propInfo.unlockCost = new PropData();
                propInfo.unlockCost.propID = propInfo.ID;
                // For example, a cost of 5 with 3 owned gives propAmount 5 and lastNumber 3.
                // Create then sees 3 < 5 and refuses.
                propInfo.unlockCost.propAmount = goodDatas[index].propCost[item];
                propInfo.unlockCost.lastNumber = propInfo.amount;

                materialDatas.Add(propInfo);
            }
            InitMaterialList();

            InitProp(index);
        }
    }

    /// <summary>
    /// Out-of-range indexes are ignored; otherwise a tip for that material's prop ID is shown.
    /// </summary>
    public void MaterialClicked(int index)
    {
        if(materialDatas.Count > index)
        {
            BoardCast.Instance.PropTip(materialDatas[index].ID);
        }
    }

    /// <summary>
    /// Indexes both lists directly, so the index must be valid for both, as PropClicked checks.
    /// </summary>
    public void InitProp(int index)
    {
        PropInfo propInfo = propDatas[index];
        EventConfig goodConfig = goodDatas[index];

        // keyID records the selected config; the Create request sends it and the During step looks
        // up the prop name with it.
        myData.keyID = goodConfig.eventID;

        mText[0].text = "<Color=#fbe8bf>";
        // Type 51 descriptions are templates that get the prop's localized name substituted; other
        // types show the text as is.
        if(propInfo.config.type != 51)
        {
            mText[0].text += Game.Language.ConvertText("Event-" + goodConfig.eventID + "-Describe");
        }
        else
        {
            mText[0].text += Game.Language.StringLoadValue(Game.Language.ConvertText("Event-" + goodConfig.eventID + "-Describe"), new List<string> { Game.Language.ConvertText(propInfo.config.name) });
        }
        mText[0].text += "</Color>";

        EventTimeConfig timeConfig = Game.Data.GetEventTimeConfig(goodConfig.timeConfigID);
        // Reset first, so a config with no time config, or a type other than 2, shows no duration
        // and hides the Start button.
        mText[1].text = "";
        mBtn[0].gameObject.SetActive(false);
        if (timeConfig != null)
        {
            if (timeConfig.type == 2)
            {
                mBtn[0].gameObject.SetActive(true);
                // parameter1 of the time config is formatted as the production duration.
                mText[1].text = Game.Language.ConvertText("YongShi") + ": " + Tools.TimeFormFullTime(timeConfig.parameter1);
                mText[2].text = Game.Language.ConvertText("ZhiZao");
            }
        }
    }

    /// <summary>
    /// Handles both this page's buttons and the speed-up tip's answer, since the tip's removeCB
    /// points here.
    /// </summary>
    public void OperaterClicked(int index)
    {
        Operater operater = (Operater)index;
        switch (operater)
        {
            case Operater.Start:
                Controller.Instance.sound.PlayClickSound();
                StepClicked((int)Step.Start);
                break;

            case Operater.Create:
                {
                    Controller.Instance.sound.PlayUISound("Sound_ShengChan.mp3");

                    // The first material whose owned amount is below the required amount is
                    // reported, and no request is sent.
                    foreach (var item in materialDatas)
                    {
                        if(item.unlockCost.lastNumber < item.unlockCost.propAmount)
                        {
                            BoardCast.Instance.ShortOfResource(item.unlockCost.propID);
                            return;
                        }
                    }

                    UILogic.Instance.Request_PropCreate(myData.keyID, PropCreate);
                }
                break;

            case Operater.Increase:
                {
                    Controller.Instance.sound.PlayClickSound();
                    // For example, timeCost 600 with 150 seconds elapsed gives 450 seconds left.
                    int timeLeft = myData.timeCost - (int)(Tools.Now() - startTime).TotalSeconds;

                    speedUpCost.Clear();
                    // lastNumber is filled with the player's stock of the price prop so that
                    // Confirm can compare it with propAmount.
                    PropData speedUpData = Game.Data.SpeedUpCost(timeLeft);
                    speedUpData.lastNumber = this.player.PropAmount(speedUpData.propID);
                    speedUpCost.Add(speedUpData);

                    Tip_SpeedUp speedUp = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_SpeedUp", 1, Controller.Instance.ui.CurrentPanel().gameObject.transform, ResourceType.UI).GetComponent<Tip_SpeedUp>();
                    speedUp.Init(speedUpCost,myData.eventID, 0);
                    // The tip's result is routed back through this switch, where Confirm requests
                    // the reward.
                    speedUp.removeCB = OperaterClicked;
                }
                break;

            case Operater.Confirm:
                {

                    // Any single shortfall is reported, and the request is not sent.
                    for (int i = 0; i < speedUpCost.Count; i++)
                    {
                        if (speedUpCost[i].lastNumber < speedUpCost[i].propAmount)
                        {
                            BoardCast.Instance.ShortOfResource(speedUpCost[i].propID);
                            return;
                        }
                    }
                    // Passes 1 where the Finish case passes 0, both handled by PropReward.
                    UILogic.Instance.Request_PropReward(myData.eventID, 1, PropReward);
                }
                break;

            case Operater.Finish:
                {
                    Controller.Instance.sound.PlayClickSound();
                    UILogic.Instance.Request_PropReward(myData.eventID, 0, PropReward);
                }
                break;
        }
    }

    /// <summary>
    /// Shows only the step transform matching the index. Begining needs no further setup.
    /// </summary>
    public void StepClicked(int index)
    {
        for (int i = 0; i < mStepTrans.Length; i++)
        {
            mStepTrans[i].gameObject.SetActive(i == index);
        }

        Step step = (Step)index;
        switch (step)
        {
            case Step.Start:
                {
                    InitPropList();
                }
                break;

            case Step.During:
                {
                    // The single slider is shared by the During and Finish steps and moved between
                    // them with different offsets.
                    mSlider.transform.SetParent(mStepTrans[index]);
                    mSlider.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-20, 0);
                            
                    // If myData.keyID is not a key in eventIDToPropID, the indexer throws
                    // KeyNotFoundException.
                    PropConfig propCfg = Game.Data.GetPropConfig(eventIDToPropID[myData.keyID]);
                    mText[4].text = Game.Language.ConvertText(propCfg.name) + Game.Language.ConvertText("ZhiZaoZhong");

                    // Ticks immediately and then every second until TimeLeft switches to Finish or
                    // Recycle cancels it.
                    InvokeRepeating("TimeLeft", 0, 1);
                }
                break;

            case Step.Finish:
                {
                    mSlider.transform.SetParent(mStepTrans[index]);
                    mSlider.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

                    mSlider.gameObject.SetActive(true);   
                    mSlider.value = 1;
                    
                    mText[3].text = Game.Language.ConvertText("YiWanCheng");
                    mText[5].text = Game.Language.ConvertText("LingQu");
                }
                break;
        }
    }

    /// <summary>
    /// For example, timeCost 600 and 150 seconds elapsed gives timeLeft 450 and slider value (600 -
    /// 450) / 600 = 0.25. With a zero start ticker it does nothing.
    /// </summary>
    public void TimeLeft()
    {
        if (myData.startTicker != 0)
        {
            if ((Tools.Now() - startTime).TotalSeconds < myData.timeCost)
            {
                int timeLeft = myData.timeCost - (int)(Tools.Now() - startTime).TotalSeconds;
                // The float cast precedes the division; integer division would give 0 until the
                // end.
                mSlider.value = (float)(myData.timeCost - timeLeft) / myData.timeCost;

                mText[3].text = Tools.TimeFormFullTime(timeLeft);

            }
            else
            {
                // The step switch happens first, and then all repeats on this component are
                // cancelled so no further ticks run.
                StepClicked((int)Step.Finish);
                CancelInvoke();
            }
        }
    }

    /// <summary>
    /// parameters[0] carries the result code. Only OK notifies the owner; other codes are ignored
    /// here.
    /// </summary>
    public void PropCreate(ArrayList parameters)
    {
        if ((int)parameters[0] == (int)GenerError.OK)
        {
            createCB(myData.eventID);
        }
    }

    public void PropReward(ArrayList parameters)
    {
        if ((int)parameters[0] == (int)GenerError.OK)
        {
            int eventID = (int)parameters[1];
            int type = (int)parameters[2];

            // When parameters[3] is true, a reward tip showing the player's last reward is
            // parented under the fourth title image.
            if ((bool)parameters[3])
            {
                Transform tipTrans = m_TitleImg[3].transform;
                Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1, tipTrans, ResourceType.UI).GetComponent<Tip_PropReward>().Init(this.player.LastReward());
            }

            // The owner is notified on every successful reward, with or without the tip.
            createCB(myData.eventID);
        }
    }
}
