/*
 * Displays one item slot from a PropInfo: its icon, a quality frame named from RareType, lock
 * overlays when the item is not owned, and a label chosen by prop type. Init replaces the click
 * listener on every call and forwards the index only when itemIntCB is set. DisplayState reapplies
 * a reduced view of the same data. It hides the overlays and the amount label, removes all click
 * handling, and gives back a level label only to owned artifacts.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Item_Prop : Item_General
{
    public Image[] mImg;
    public Text[] mText;
    public Button mBtn;
    public PropInfo myData;

    public override void Init(object obj)
    {
        if (!inited)
        {
            inited = true;

            mText[0].color = ColorDefine.colorWhiteText;
        }

        // This is a direct cast, so an obj that is not a PropInfo throws InvalidCastException
        // here.
        myData = (PropInfo)obj;
        mBtn.onClick.RemoveAllListeners();
        mBtn.onClick.AddListener(() => {
            if (itemIntCB != null) {
                itemIntCB(index);
            }            
        });

        mImg[0].sprite = Game.Resource.LoadSprite(SpriteType.Item, myData.config.sprite, mImg[0]);
        // The frame sprite name is "BGFrame_" followed by the RareType name of the quality. For a
        // value with no RareType name, Enum.GetName returns null and the name is just "BGFrame_".
        mImg[1].sprite = Game.Resource.LoadSprite(SpriteType.Common, "BGFrame_" + Enum.GetName(typeof(RareType), myData.config.quality), mImg[1]);
        mImg[2].gameObject.SetActive(!myData.own);
        mImg[3].gameObject.SetActive(!myData.own);
        mText[0].gameObject.SetActive(false);
        mText[1].gameObject.SetActive(false);

        // Owned artifacts show "Lv" and their level, or "MAX" when unlockCost is null. Hallow,
        // weapon and horse show no label. GuanZhi shows its localized name in mText[1] at size 20.
        // All other types, including any that are not listed, show the amount.
        switch ((PropType)myData.propType)
        {
            case PropType.Artifact:
                if (myData.own)
                {
                    mText[0].gameObject.SetActive(true);
                    mText[0].text = "Lv " + myData.level;
                    if (myData.unlockCost == null)
                    {
                        mText[0].text = "MAX";
                    }
                }
                break;
            case PropType.Hallow:
            case PropType.Weapon:
            case PropType.Horse:
                break;
            case PropType.Victory:
            case PropType.S_KGreatVictory:
            case PropType.S_KSmallVictory:
            case PropType.Knowledge://知识
            case PropType.Exploit://战功
            case PropType.Material://建材
            case PropType.Gold://黄金
            case PropType.Gem:
            case PropType.Physical:
            default:
                mText[0].gameObject.SetActive(true);
                mText[0].text = myData.amount.ToString();
                break;
            case PropType.GuanZhi:
                mText[1].gameObject.SetActive(true);
                mText[1].fontSize = 20;
                mText[1].text = Game.Language.ConvertText(myData.config.name);
                break;
        }
    }

    public void DisplayState() {

        mImg[2].gameObject.SetActive(false);
        mImg[3].gameObject.SetActive(false);
        mText[0].gameObject.SetActive(false);
        // Once the listeners are removed, taps on this slot do nothing until Init runs again.
        mBtn.onClick.RemoveAllListeners();

        switch ((PropType)myData.propType)
        {
            case PropType.Artifact:
                if (myData.own)
                {
                    mText[0].gameObject.SetActive(true);
                    mText[0].text = "Lv " + myData.level;
                    if (myData.unlockCost == null)
                    {
                        mText[0].text = "MAX";
                    }
                }
                break;
        }
    }
}
