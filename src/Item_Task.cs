/*
 * Shows one task from a GameEvent: its name, a description that can include a cost list, and
 * either a finished stamp or a status text in mText[2]. Each branch sets the status and returns,
 * so only the first matching case shows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Item_Task : Item_General
{
    public Text[] mText;
    public Image mImg;
    public Button[] mBtn;

    private GameEvent myData;

    public override void Init(object obj)
    {
        if (!inited)
        {
            inited = true;
            mText[0].color = ColorDefine.colorYellowText;
            mText[1].color = ColorDefine.colorWhiteText;
            mText[2].color = Color.white;
        }
        mBtn[0].onClick.RemoveAllListeners();
        mBtn[0].onClick.AddListener(() =>
        {
            itemIntCB(index);
        });

        myData = obj as GameEvent;
        mText[0].text = Game.Language.ConvertText("Event-" + myData.eventID + "-Name");

        mImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Label_YiWanCheng", mImg);
        // Costs are joined with no separator and passed as one template value, so Gold x3 plus
        // Wood x5 becomes "Goldx3Woodx5".
        if (myData.propCost.Count > 0)
        {
            List<string> inList = new List<string>();
            string str = "";
            for (int i = 0; i < myData.propCost.Count; i++)
            {
                var a = Game.Data.GetPropConfig(myData.propCost[i].propID);
                str += Game.Language.ConvertText(a.name) + "x";
                 str += myData.propCost[i].propAmount;
            }
            inList.Add(str);
            mText[1].text = Game.Language.StringLoadValue(Game.Language.ConvertText("Event-" + myData.eventID + "-Describe"), inList);
        }
        else
        {
            mText[1].text = Game.Language.ConvertText("Event-" + myData.eventID + "-Describe");
        }

        mText[2].text = "";   

        // The stamp is hidden by default. A finished task shows it and leaves mText[2] empty.
        mImg.gameObject.SetActive(false);
        if (myData.finishFlag)
        {
            mImg.gameObject.SetActive(true);
            return;
        }

        // Type 1 shows "(current/max)" when maxAmount is above 1, then WuXianZhi when type2 is 2,
        // and otherwise "(1/1)".
        if (myData.config.type == 1)
        {
            if (myData.maxAmount > 1)
            {
                mText[2].color = ColorDefine.colorGreenText;
                mText[2].text = "(" + myData.currentAmount + "/" + myData.maxAmount + ")";
                return;
            }
            if (myData.config.type2 == 2)
            {
                mText[2].color = ColorDefine.colorGreenText;
                mText[2].text = Game.Language.ConvertText("WuXianZhi");
                return;
            }
            mText[2].color = ColorDefine.colorGreenText;
            mText[2].text = "(1/1)";
        }
        else
        {
            // A started timed task is in progress while fewer than timeCost seconds have passed
            // since startTime. With timeCost 60, 45 seconds shows red ZhiXingZhong, and 75 seconds
            // shows green YiWanCheng.
            if (myData.startTicker != 0)
            {
                if ((Tools.Now() - myData.startTime).TotalSeconds < myData.timeCost)
                {
                    mText[2].color = ColorDefine.colorRedText;
                    mText[2].text = Game.Language.ConvertText("ZhiXingZhong");
                    return;
                }
                mText[2].color = ColorDefine.colorGreenText;
                mText[2].text = Game.Language.ConvertText("YiWanCheng");
                return;
            }
            // An unstarted task uses the same count rules as type 1 but skips the type2 check.
            if (myData.maxAmount > 1)
            {
                mText[2].color = ColorDefine.colorGreenText;
                mText[2].text = "(" + myData.currentAmount + "/" + myData.maxAmount + ")";
                return;
            }
            mText[2].color = ColorDefine.colorGreenText;
            mText[2].text = "(1/1)";
        }
    }
}
