/*
 * Shows the guild creation form. The first Init caches the cost list of event 129 and wires the
 * Join and Create buttons. Every Init refreshes owned amounts and shows the first cost. Create
 * checks the name in mText[2], then opens a cost tip whose removeCB sends Confirm back here.
 * Confirm rechecks the player's resources before sending the create request. GuildCreate reports
 * success to the owner or shows a message when the name is taken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Page_GuildCreate : MonoBehaviour
{
    public CallbackWithInt removeCB;

    public Text[] mText;
    public Image[] mImg;
    public Button[] mBtn;
    public Item_Cost mCost;

    bool inited;

    PlayerData player;
    EventConfig createEvent;
    /// <summary>
    /// Built once from createEvent.propCost; each Init refreshes lastNumber with the player's
    /// current stock.
    /// </summary>
    List<PropData> createCost;

    public void Init()
    {
        if (!inited)
        {
            inited = true;

            
            mText[0].color = ColorDefine.colorBlackText;
            mText[3].color = ColorDefine.colorBlackText;

            mText[1].color = ColorDefine.colorHuiSeText;
            mText[2].color = ColorDefine.colorWhiteText;
            mText[4].color = ColorDefine.colorWhiteText;
            mText[5].color = ColorDefine.colorGrayText;
            mText[6].color = ColorDefine.colorGrayText;

            mBtn[0].onClick.AddListener(delegate
            {
                OperaterClicked((int)Panel_Guild.Operater.Join);
            });

            mBtn[1].onClick.AddListener(delegate
            {
                OperaterClicked((int)Panel_Guild.Operater.Create);
            });


            createCost = new List<PropData>();
            createEvent = Game.Data.GetEventConfig(129);
            foreach (int item in createEvent.propCost.Keys)
            {
                PropData propData = new PropData();
                propData.propID = item;
                propData.propAmount = createEvent.propCost[item];
                createCost.Add(propData);
            }
        }

        this.player = UILogic.Instance.GetPlayer();
        this.mText[0].text = Game.Language.ConvertText("LianMengMingCheng");
        this.mText[1].text = Game.Language.ConvertText("QingShuRuLianMengMingCheng");
        this.mText[3].text = Game.Language.ConvertText("LianMengGongGao");
        this.mText[5].text = Game.Language.ConvertText("JiaRuLianMeng");
        this.mText[6].text = Game.Language.ConvertText("ChuangJian");

        for (int i = 0; i < createCost.Count; i++)
        {
            createCost[i].lastNumber = player.PropAmount(createCost[i].propID);
        }

        mCost.gameObject.SetActive(false);
        // Only the first cost entry is displayed, even when the event lists several.
        if (createCost.Count > 0)
        {
            mCost.gameObject.SetActive(true);
            mCost.Init(createCost[0]);
        }
    }

    /// <summary>
    /// Join closes through removeCB. Create validates and opens the tip. Confirm comes back from
    /// that tip, and Close does nothing.
    /// </summary>
    public void OperaterClicked(int index)
    {
        Panel_Guild.Operater operater = (Panel_Guild.Operater)index;
        switch (operater)
        {
            case Panel_Guild.Operater.Join:
                Controller.Instance.sound.PlayClickSound();
                removeCB(index);
                break;
            case Panel_Guild.Operater.Create:
                {                    
                    Controller.Instance.sound.PlayClickSound();

                    if (string.IsNullOrEmpty(mText[2].text))
                    {
                        BoardCast.Instance.BoardMessage("QingShuRuLianMengMingCheng", BoardType.Self);
                        return;
                    }

                    // The name must be non-empty, at most 12 by Tools.TextLength, and unchanged by
                    // the mask filter; each failure clears the field.
                    if (Tools.TextLength(mText[2].text) > 12)
                    {
                        BoardCast.Instance.BoardMessage("MingZiTaiChang", BoardType.Self);
                        mText[2].text = "";
                        return;
                    }

                    if (Game.Data.GetMaskString(mText[2].text) != mText[2].text)
                    {
                        BoardCast.Instance.BoardMessage("YouPingBiZiFu", BoardType.Self);
                        mText[2].text = "";
                        return;
                    }                    

                    Tip_SpeedUp speedUp = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_SpeedUp", 1, Controller.Instance.ui.CurrentPanel().gameObject.transform, ResourceType.UI).GetComponent<Tip_SpeedUp>();
                    speedUp.Init(createCost, createEvent.eventID, 0);
                    speedUp.removeCB = OperaterClicked;
                }
                break;

            case Panel_Guild.Operater.Confirm:
                {
                    // Checks the player's live amounts against the config, not the cached
                    // lastNumber values.
                    foreach (var item in createEvent.propCost.Keys)
                    {
                        if (player.PropAmount(item) < createEvent.propCost[item])
                        {
                            BoardCast.Instance.ShortOfResource(item);
                            return;
                        }
                    }

                    // Sends 2, the name from mText[2] and the notice from mText[4]; the reply
                    // arrives in GuildCreate.
                    UILogic.Instance.Request_GuildCreate(2, mText[2].text , mText[4].text, GuildCreate);
                }
                break;
            case Panel_Guild.Operater.Close:
                {

                }
                break;
        }

        
    }

    /// <summary>
    /// OK passes 3 to the owner, ALREADY_EXIST shows a message, and other codes are ignored.
    /// </summary>
    public void GuildCreate(ArrayList parameters)
    {
        switch ((GenerError)parameters[0])
        {
            case GenerError.OK:
                removeCB(3);
                break;
            case GenerError.ALREADY_EXIST:
                BoardCast.Instance.BoardMessage("LianMengMingChengYiCunZai", BoardType.Self);
                break;
        }
    }
}
