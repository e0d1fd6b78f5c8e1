/*
 * Fills one policy row from a PolicyData: a localized title and description chosen by policyID,
 * then either an action button or a published badge chosen by ticker. The click listener and the
 * text colors are set only on the first Init, so a reused row keeps exactly one listener and later
 * calls only refresh content. A ticker of -1 leaves both button and badge hidden. A ticker of 0
 * offers the publish action. Any other ticker is read as a time: a date equal to today shows the
 * badge, and any other date offers the claim action.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Item_Policy : Item_General
{
    public Text[] mText;
    public Image[] mImg;
    public Button mBtn;
    PolicyData myData;
    public override void Init(object obj)
    {
        if (!inited)
        {
            inited = true;
            // The lambda reads index when the click happens, so the row reports whatever index the
            // list assigned most recently.
            mBtn.onClick.AddListener(() => {
                itemIntCB(index);
            }) ;

            mText[0].color = ColorDefine.colorBlackText;
            mText[1].color = ColorDefine.colorBlackText;
            mText[2].color = ColorDefine.colorGrayText;
        }

        myData = obj as PolicyData;

        // A policyID outside these six cases leaves mText[0] and mText[1] holding the previous
        // policy's text.
        switch (myData.policyID)
        {
            case CommandType.Farming://农业
                mText[0].text = Game.Language.ConvertText("ZhongShiNongYe") + ":";
                mText[1].text = Game.Language.ConvertText("ZhongShiNongYe_MiaoShu");
                break;
            case CommandType.Taxes://赋税
                mText[0].text = Game.Language.ConvertText("ZhongShiFuShui") + ":";
                mText[1].text = Game.Language.ConvertText("ZhongShiFuShui_MiaoShu");
                break;
            case CommandType.Talent://文采
                mText[0].text = Game.Language.ConvertText("ZhongShiWenCai") + ":";
                mText[1].text = Game.Language.ConvertText("ZhongShiWenCai_MiaoShu");
                break;
            case CommandType.Employment://招募
                mText[0].text = Game.Language.ConvertText("ZhongShiZhaoMu") + ":";
                mText[1].text = Game.Language.ConvertText("ZhongShiZhaoMu_MiaoShu");
                break;
            case CommandType.Training://训练
                mText[0].text = Game.Language.ConvertText("ZhongShiXunLian") + ":";
                mText[1].text = Game.Language.ConvertText("ZhongShiXunLian_MiaoShu");
                break;
            case CommandType.Force://武力
                mText[0].text = Game.Language.ConvertText("ZhongShiWuLi") + ":";
                mText[1].text = Game.Language.ConvertText("ZhongShiWuLi_MiaoShu");
                break;
        }

        // Button and badge are hidden on every call so a reused row does not carry the previous
        // policy's state into the branches below.
        mBtn.gameObject.SetActive(false);

        mImg[0].sprite = Game.Resource.LoadSprite(SpriteType.Text, "Label_YiFaBu",mImg[0]);
        mImg[0].gameObject.SetActive(false);
        if (myData.ticker != -1) {
            if (myData.ticker == 0)
            {
                mText[2].text = Game.Language.ConvertText("FaBu");
                mBtn.gameObject.SetActive(true);
                return;
            }
            else {
                DateTime date = Tools.GetTime(myData.ticker.ToString());
                // Only the calendar dates are compared, so any ticker on the current day shows the
                // badge, whatever its hour.
                if (date.Date == Tools.Now().Date) {
                    mImg[0].gameObject.SetActive(true);
                    return;
                }
                else {
                    // mText[2] is written only in the two button branches; in the badge branch and
                    // for ticker -1 it keeps text from an earlier Init.
                    mText[2].text = Game.Language.ConvertText("LingQu");
                    mBtn.gameObject.SetActive(true);
                }
            }
        }
    }
    
}
