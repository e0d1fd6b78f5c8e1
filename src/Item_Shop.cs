/*
 * Fills one shop row from a GameEvent with a localized name, an icon in a rarity frame, a cost
 * widget (mCost) and a count label, and makes the button report the row index through itemIntCB.
 * Init is a single pass in which later steps overwrite earlier ones: mCost first gets a prop cost,
 * a charge price or a claim state, and then event IDs 901 to 904 may replace its text. Rows can be
 * reused, so the listener is cleared before rebinding, and mText[1] and mCost are reset on every
 * call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Item_Shop : Item_General
{
    public Text[] mText;
    public Image[] mImg;
    public Button mBtn;
    public Item_Cost mCost;

    private GameEvent myData;

    public override void Init(object obj)
    {
        myData = obj as GameEvent;
        ID = myData.eventID;
        if (!inited)
        {
            inited = true;
            mText[0].color = ColorDefine.colorWhiteText;
            mText[1].color = ColorDefine.colorWhiteText;
        }
        mBtn.onClick.RemoveAllListeners();
        mBtn.onClick.AddListener(() =>
        {
            itemIntCB(index);
        });

        var x = myData.config;
        mText[0].text = Game.Language.ConvertText("Event-" + x.eventID + "-Name");

        // This range is 901 to 904. Events 901 and 903 take their icon from prop config 201, and
        // 902 and 904 from 202. propReward is not read for them.
        if (x.eventID > 900 && x.eventID < 905)
        {
            var k = Game.Data.GetPropConfig(x.eventID == 901 || x.eventID == 903 ? 201 : 202);
            mImg[0].sprite = Game.Resource.LoadSprite(SpriteType.Item, k.sprite, mImg[0]);
            mImg[1].sprite = Game.Resource.LoadSprite(SpriteType.Common, "BGFrame_" + System.Enum.GetName(typeof(RareType), k.quality), mImg[1]);
        }
        else
        {
            // Each key overwrites both sprites, so with several rewards the last one enumerated
            // sets the icon. An empty propReward leaves the sprites from the previous Init.
            foreach (var y in x.propReward.Keys)
            {
                var p = Game.Data.GetPropConfig(y);
                // Prop type 25 casts to SpriteType value 2, and every other type casts to 3.
                mImg[0].sprite = Game.Resource.LoadSprite((SpriteType)(p.type == 25 ? 2 : 3), p.sprite, mImg[0]);
                mImg[1].sprite = Game.Resource.LoadSprite(SpriteType.Common, "BGFrame_" + System.Enum.GetName(typeof(RareType), p.quality), mImg[1]);
            }
        }

        mCost.gameObject.SetActive(false);
        if (x.propCost.Count > 0)
        {
            // The break keeps only the first enumerated cost, so a two-item cost shows one item.
            foreach (var y in x.propCost.Keys)
            {
                PropData k = new PropData();
                k.propID = y;
                k.propAmount = x.propCost[y];
                k.lastNumber = x.propCost[y];
                mCost.gameObject.SetActive(true);
                mCost.Init(k);
                break;
            }
        }
        else
        {
            var chargeData = Game.Data.GetChargeConfigByEventID(myData.eventID);
            if (chargeData != null)
            {
                PropData k = new PropData();
                // For a charge price, propID is -1 instead of an item ID, and the price is used as
                // the amount.
                k.propID = -1;
                k.propAmount = chargeData.price;
                k.lastNumber = chargeData.price;
                mCost.gameObject.SetActive(true);
                mCost.Init(k);
            }
            else if (myData.connectID != 0)
            {
                if (myData.finishFlag)
                {
                    mCost.gameObject.SetActive(true);
                    mCost.Init("<Color=#ff4038>" + Game.Language.ConvertText("YiLingQu") + "</Color>");
                }
                else if (myData.rewardAmount > 0)
                {
                    mCost.gameObject.SetActive(true);
                    mCost.Init("<Color=#46c500>" + Game.Language.ConvertText("KeLingQu") + "</Color>");
                }
            }
        }

        mText[1].text = "";
        if (myData.maxAmount != 0 && myData.connectID == 0)
        {
            // Event 901 counts with rewardAmount under key CiShu2, and others with currentAmount
            // under XianGouCiShu. For example, 2 and 5 gives a green "2/5" (red at 0), which is
            // placed into the localized template.
            var key = myData.eventID == 901 ? "CiShu2" : "XianGouCiShu";
            if (myData.eventID == 901)
            {
                mText[1].text = "<Color=" + (myData.rewardAmount > 0 ? "#46c500" : "#ff4038") + ">";
                mText[1].text += myData.rewardAmount + "/" + myData.maxAmount;
            }
            else
            {
                mText[1].text = "<Color=" + (myData.currentAmount > 0 ? "#46c500" : "#ff4038") + ">";
                mText[1].text += myData.currentAmount + "/" + myData.maxAmount;
            }
            mText[1].text += "</Color>";
            mText[1].text = Game.Language.StringLoadValue(Game.Language.ConvertText(key), new List<string> { mText[1].text });
        }

        if (x.eventID == 903 || x.eventID == 904)
        {
            // This changes only the text, so it shows only if an earlier step activated mCost.
            if (myData.currentAmount == 0)
            {
                mCost.Init("<Color=#46c500>" + Game.Language.ConvertText("YiShengXiao") + "</Color>");
            } 
                
        }

        if (x.eventID == 901 || x.eventID == 902)
        {
            // A rewardAmount of -1 keeps what earlier steps set. Otherwise this overrides them and
            // returns early when startTime falls on today's date.
            if (myData.rewardAmount != -1)
            {
                if (myData.startTicker != 0)
                {
                    //时间控制
                    if (myData.startTime.Date == Tools.Now().Date)
                    {
                        mCost.gameObject.SetActive(true);
                        mCost.Init("<Color=#ff4038>" + Game.Language.ConvertText("YiLingQu") + "</Color>");
                        return;
                    }
                        
                }

                mCost.gameObject.SetActive(true);
                mCost.Init("<Color=#46c500>" + Game.Language.ConvertText("KeLingQu") + "</Color>");
            }
        }
    }
}
