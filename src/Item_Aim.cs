/*
 * Fills one list row from a GameEvent: it picks a localized title from the event's id, shows the
 * remaining uses as a coloured count, and makes the button report the row's index through the
 * base-class callback. Init can run again when the row is reused, and it rebinds everything each
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu row for one timed game event: name, remaining uses and a go button.
/// </summary>
public class Item_Aim : Item_General
{
    /// <summary>
    /// Slot 0 holds the title, slot 1 the use count and slot 2 the button caption, so the array
    /// needs at least three entries.
    /// </summary>
    public Text[] mText;
    public Button mBtn;

    public GameEvent myData;

    public override void Init(object obj)
    {
        // A null or non-GameEvent argument leaves myData null, which hides the button and returns
        // before any text is set, so text from an earlier use stays visible.
        myData = obj as GameEvent;

        // Clearing first stops a reused row from stacking listeners and firing the callback once
        // per earlier Init.
        mBtn.onClick.RemoveAllListeners();
        mBtn.onClick.AddListener(() =>
        {
            itemIntCB(index);
        });
        mBtn.gameObject.SetActive(myData != null);
        if (myData == null)
            return;

        //eventID
        switch ((UserAttribute)myData.eventID)
        {
            // Ids outside these cases leave mText[0] unchanged.
            case UserAttribute.TimePolicy:
                mText[0].text = Game.Language.ConvertText("FaBuZhengLing");
                break;
            case UserAttribute.TimeArmy:
                mText[0].text = Game.Language.ConvertText("FaBuJunLing");
                break;
            case UserAttribute.TimeProceeding:
                mText[0].text = Game.Language.ConvertText("ChuLiSuSong");
                break;
            case UserAttribute.TimeExpedite:
                mText[0].text = Game.Language.ConvertText("ZhengTaoZeiKou");
                break;
            case UserAttribute.TimeDiscover:
                mText[0].text = Game.Language.ConvertText("ChengMenTanSuo");
                break;
            case UserAttribute.TimeSalary:
                mText[0].text = Game.Language.ConvertText("LingQuFengLu");
                break;
            case UserAttribute.TimeLottery:
                mText[0].text = Game.Language.ConvertText("ZhongJinQiuXian");
                break;
            case UserAttribute.TimeEmploye:
                mText[0].text = Game.Language.ConvertText("ShiBingZhaoMu");
                break;
            case UserAttribute.TimeTraining:
                mText[0].text = Game.Language.ConvertText("ShiBingXunLian");
                break;
            case UserAttribute.TimeRoyalMission:
                mText[0].text = Game.Language.ConvertText("ChaoTingShiMing");
                break;
            case UserAttribute.TimeAuspiciousEvent:
                // This event's row shows no button even though it has data.
                mBtn.gameObject.SetActive(false);
                mText[0].text =  Game.Language.ConvertText("XiangRuiShiJian");
                break;
        }
        // Events with a daily limit of one count as used only if started on today's date; a zero
        // start ticker means never started.
        if (myData.maxAmount > 1)
        {
            // The colour shows only whether any uses remain: 0/3 is red, while 2/3 is green.
            mText[1].color = myData.currentAmount != 0 ? ColorDefine.colorGreenText : ColorDefine.colorRedText;
            mText[1].text = myData.currentAmount + "/" + myData.maxAmount;
        }
        else
        {
            if (myData.startTicker == 0)
            {
                mText[1].color = ColorDefine.colorGreenText;
                mText[1].text = "1/1";
            }
            else
            {
                // Comparing dates ignores the time of day, so an event started at 23:59 yesterday
                // shows 1/1 again after midnight.
                if (Tools.Now().Date != myData.startTime.Date)
                {
                    mText[1].color = ColorDefine.colorGreenText;
                    mText[1].text = "1/1";
                }
                else
                {
                    mText[1].color = ColorDefine.colorRedText;
                    mText[1].text = "0/1";
                }
            }
        }

        // The caption is set for every row with data, including the row whose button is hidden.
        mText[2].text =  Game.Language.ConvertText("QianWang");
    }
}
