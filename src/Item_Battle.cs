/*
 * Fills one battle-record row from a BattleData: a localized summary with the win amount and a
 * wallet count, plus the record's time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Item_Battle : Item_General
{
    public Text[] mText;
    public Image[] mImg;
    public Button mBtn;

    public BattleData myData;

    public override void Init(object obj)
    {
        if(!inited)
        {
            inited = true;
            mText[1].color = ColorDefine.colorWhiteText; 
            mText[1].color = ColorDefine.colorWhiteText ;
        }

        // Listeners are cleared first because a row can be initialized again, and each call would
        // otherwise add another click handler.
        mBtn.onClick.RemoveAllListeners();
        mBtn.onClick.AddListener(() =>
        {
            itemIntCB(index);
        });

        myData = obj as BattleData;

        // Wallet count is propAmount minus lastNumber of the reward whose propID is 6, or 0 when
        // there is no such reward or no reward list.
        int luckyWallet = 0;
        if (myData.reward != null)
        {
            var item = myData.reward.Find(o => o.propID == 6);
            if (item != null)
            {
                luckyWallet = item.propAmount - item.lastNumber;
            }
        }
        mText[0].text = Game.Language.StringLoadValue(Game.Language.ConvertText("ZhanBaoJiLu"), new List<string>() { myData.winAmount.ToString(), luckyWallet.ToString() });
        mText[1].text = Tools.GetTime(myData.ticker.ToString()).ToLongTimeString();
    }
}
