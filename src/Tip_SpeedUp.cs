/*
 * Shows a confirmation tip with cancel and confirm buttons and a prompt built from a localized
 * template plus a list of values. Init builds that list from a set of costs and picks the template
 * from the event ID, with an optional type that overrides the choice. SellConfirm fills the same
 * tip for selling one named item. Either button plays a sound, reports its operation value to
 * removeCB, and then recycles the tip through Manager_Character.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Tip_SpeedUp : Tip_Base
{
    /// <summary>
    /// Receives 11 for confirm or 12 for cancel. It is cleared on recycle so a reused tip does not
    /// call its previous owner.
    /// </summary>
    public CallbackWithInt removeCB;

    public Text[] mText;
    public Button[] mBtn;

    /// <summary>
    /// This flag is not reset by Recycle, so a reused tip keeps its listeners and does not add them
    /// a second time.
    /// </summary>
    bool inited = false;

    private enum EventType
    {
        Shop = 1,
        Task = 2,
        Charge = 3
    }

    public void Init(List<PropData> data, int eventID, int type = 0)
    {
        if (!inited)
        {
            // Setting the anchored position and size delta to (-10, -10) sizes the tip relative to
            // its parent's anchors.
            transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-10, -10);
            transform.GetComponent<RectTransform>().sizeDelta = new Vector2(-10, -10);
            inited = true;
            mBtn[0].onClick.AddListener(() => ButtonClicked((int)Operater.Cancel));
            mBtn[1].onClick.AddListener(() => ButtonClicked((int)Operater.Confirm));
            mText[0].color = Color.white;
            mText[1].color = ColorDefine.colorGrayText;
            mText[2].color = ColorDefine.colorGrayText;
        }
        mText[1].text = Game.Language.ConvertText("QuXiao");
        mText[2].text = Game.Language.ConvertText("QueDing");

        List<string> list = new List<string>();
        if (data != null)
        {
            string tempcontent = "";
            // All cost entries are concatenated into one string, which becomes a single value in
            // the list.
            for (int i = 0; i < data.Count; i++)
            {
                // A propID of -1 is shown in green as a currency amount divided by 100 with two
                // decimals. For example, 250 is shown as 2.50.
                if (data[i].propID == -1)
                {
                    tempcontent += "<Color=#46c500>";
                    tempcontent += Game.Language.ConvertText("DaiBi") + (data[i].propAmount / 100f).ToString("F2");
                    tempcontent += "</Color>";
                }
                else
                {
                    PropConfig prop = Game.Data.GetPropConfig(data[i].propID);
                    tempcontent += Game.Language.ConvertText(prop.name) + "*";
                    // A cost above the stored lastNumber is coloured red. For example, with
                    // propAmount 5 and lastNumber 3, the 5 appears in red.
                    if (data[i].lastNumber < data[i].propAmount)
                    {
                        tempcontent += "<Color=#ff4038>";
                        tempcontent += data[i].propAmount.ToString();
                        tempcontent += "</Color>";
                    }
                    else
                    {
                        tempcontent += data[i].propAmount.ToString();
                    }
                   
                }
            }
            list.Add(tempcontent);
        }

        string languageIndex = "";

        UserAttribute userAttribute = (UserAttribute)eventID;

        switch (userAttribute)
        {
            case UserAttribute.TimeMarch:
                languageIndex = Game.Language.ConvertText("ChuZhengTiShi");
                break;
            case UserAttribute.TimeTreate:
                languageIndex = Game.Language.ConvertText("ZhiLiaoTiShi");
                break;
            case UserAttribute.TimeGuildCreate:
                languageIndex = Game.Language.ConvertText("ChangJianLianMengTiShi");
                break;
            case UserAttribute.TimeGuildNotice:
                languageIndex = Game.Language.ConvertText("QueRenXiuGaiGongGao");
                break;
            case UserAttribute.TimeArtifactReset:
                languageIndex = Game.Language.ConvertText("ShenQiChongZhiTiShi");
                break;
            case UserAttribute.TimeArtifactDestroy:
                languageIndex = Game.Language.ConvertText("ShenQiFengHuanTiShi");
                break;
            case UserAttribute.TimeGuildLeave:
                languageIndex = Game.Language.ConvertText("ShiFouTuiChuLianMeng");
                // The guild leave and dissolve prompts clear the list, so no cost value is passed
                // with them.
                list.Clear();
                break;
            case UserAttribute.TimeGuildDisslove:
                languageIndex = Game.Language.ConvertText("ShiFouJieSanLianMeng");
                list.Clear();
                break;
            default:
                languageIndex = Game.Language.ConvertText("JiaSuWanChengTiShi");
                break;
        }

        EventConfig config = Game.Data.GetEventConfig(eventID);


        // A non-zero type replaces the prompt chosen above. Shop and Charge also append the
        // localized event name as an extra value after the costs.
        if (type == (int)EventType.Shop)
        {
            languageIndex = Game.Language.ConvertText("GouMaiTiShi");
            list.Add(Game.Language.ConvertText("Event-" + eventID + "-Name"));
        }
        else if (type == (int)EventType.Task)
        {
            languageIndex = Game.Language.ConvertText("JiaoNaTiShi");
        }
        else if (type == (int)EventType.Charge)
        {
            languageIndex = Game.Language.ConvertText("DaiBiChongZhiTiShi");
            list.Add(Game.Language.ConvertText("Event-" + eventID + "-Name"));
        }
        // The filled prompt is wrapped in a rich-text colour tag.
        mText[0].text = "<Color=#fbe8bf>";
        mText[0].text += Game.Language.StringLoadValue(languageIndex, list);
        mText[0].text += "</Color>";

    }

    /// <summary>
    /// Applies the same one-time setup as Init, then shows the sell prompt with the item name as
    /// its only value.
    /// </summary>
    public void SellConfirm(string equipName)
    {
        if (!inited)
        {
            transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-10, -10);
            transform.GetComponent<RectTransform>().sizeDelta = new Vector2(-10, -10);
            inited = true;
            mBtn[0].onClick.AddListener(() => ButtonClicked((int)Operater.Cancel));
            mBtn[1].onClick.AddListener(() => ButtonClicked((int)Operater.Confirm));
            mText[0].color = Color.white;
            mText[1].color = ColorDefine.colorGrayText;
            mText[2].color = ColorDefine.colorGrayText;
        }
        mText[1].text = Game.Language.ConvertText("QuXiao");
        mText[2].text = Game.Language.ConvertText("QueDing");

        List<string> list = new List<string>();
        list.Add(equipName);

        string languageIndex = Game.Language.ConvertText("ChuShouZhuangBeiTiShi");

        mText[0].text = "<Color=#fbe8bf>";
        mText[0].text += Game.Language.StringLoadValue(languageIndex, list);
        mText[0].text += "</Color>";
    }

    public void ButtonClicked(int operater)
    {
        Operater opera = (Operater)operater;
        switch (opera)
        {
            case Operater.Confirm:
                Controller.Instance.sound.PlayClickSound();
                break;
            case Operater.Cancel:
                Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
                break;
        }
        // removeCB runs before Recycle, because Recycle clears it.
        if (removeCB != null)
        {
            removeCB(operater);
        }

        Recycle();
    }

    public override void Recycle()
    {
        Manager_Character.Instance.RecycleUIItem(gameObject);
        removeCB = null;
    }

    /// <summary>
    /// These values equal Panel_Armory's Confirm and Cancel, which lets its OperationClicked serve
    /// directly as removeCB.
    /// </summary>
    private enum Operater
    {
        Confirm = 11,
        Cancel = 12
    }
}
