/*
 * Shows one guild member row: the name, office and title names looked up as prop configs, a
 * last-seen text, and an action button that reports index through itemIntCB. The button appears
 * only when operaterPosition is greater than position, and the last-seen text moves to suit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Item_GuildMember : Item_General 
{
    public Text[] mText;

    public Button mBtn;

    private GuildMemberData myData;

    public override void Init(object obj)
    {
        PropConfig config;

        if (!inited)
        {
            inited = true;

            for (int i = 0; i < mText.Length; i++)
            {
                mText[i].color = ColorDefine.colorWhiteText;
            }

            mText[mText.Length - 1].color = ColorDefine.colorGrayText;
        }

        mBtn.onClick.RemoveAllListeners();

        mBtn.onClick.AddListener(delegate () {
            itemIntCB(index);
        });

        myData = obj as GuildMemberData;

        mText[0].text = myData.name;
        config = Game.Data.GetPropConfig(myData.officePosition);
        // An office or title with no config falls back to the config for the id returned for 0, so
        // the name lookups below have a config to use.
        if (config == null)
        {
            config = Game.Data.GetPropConfig(Game.Data.GetOfficePosition(0));
        }
        mText[1].text = Game.Language.ConvertText(config.name);

        config = Game.Data.GetPropConfig(myData.personTitle);
        if (config == null)
        {
            Debug.Log(myData.name);
            config = Game.Data.GetPropConfig(Game.Data.GetPersonTitle(0));
        }
        mText[2].text = Game.Language.ConvertText(config.name);

        mText[3].text = "";

        mBtn.gameObject.SetActive(myData.operaterPosition > myData.position);
        // x 480 while the button is shown, 515 without it.
        mText[3].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(myData.operaterPosition > myData.position ? 480 : 515, 0);
        // lastTicker 0 shows the online label; otherwise the elapsed time is shown in its largest
        // non-zero unit of days, hours or minutes. Example: 1 day 5 hours shows 1 day, and 3 hours
        // 20 minutes shows 3 hours. 40 seconds has 0 minutes and falls to the last branch, which
        // shows 1 minute.
        if (myData.lastTicker == 0)
        {
            mText[3].text = Game.Language.ConvertText("ZaiXian");
        }
        else
        {
            System.DateTime nowTime = Tools.GetTime(myData.lastTicker.ToString());
            if ((Tools.Now() - nowTime).Days > 0)
            {
                mText[3].text = Game.Language.StringLoadValue(Game.Language.ConvertText("TianQian"), new List<string> { (Tools.Now() - nowTime).Days.ToString() });
            }
            else if ((Tools.Now() - nowTime).Hours > 0)
            {
                mText[3].text = Game.Language.StringLoadValue(Game.Language.ConvertText("XiaoShiQian"), new List<string> { (Tools.Now() - nowTime).Hours.ToString() });
            }
            else if ((Tools.Now() - nowTime).Minutes > 0)
            {
                mText[3].text = Game.Language.StringLoadValue(Game.Language.ConvertText("FenZhongQian"), new List<string> { (Tools.Now() - nowTime).Minutes.ToString() });
            }
            else
            {
                mText[3].text = Game.Language.StringLoadValue(Game.Language.ConvertText("FenZhongQian"), new List<string> { 1.ToString() });
            }
        }

        mText[4].text = Game.Language.ConvertText("CaoZuo");
    }
}
