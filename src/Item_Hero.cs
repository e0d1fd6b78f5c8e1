/*
 * Shows one hero card with name, avatar, rarity frame and camp icon, and sets up an action button
 * by ownership and camp. The card button reports index through itemIntCB. The action button
 * reports [index, code] through itemArrCB: 3 for owned heroes, 1 when unlockCost is covered and 2
 * when it is not. A negative camp shows a red notice instead of an action.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Item_Hero : Item_General 
{
    public Text[] mText;
    public Image[] mImage;
    public Button[] mBtn;

    private HeroInfo myData;

    public override void Init(object obj)
    {
        if (!inited)
        {
            inited = true;

            mText[0].color = ColorDefine.colorWhiteText;
            mText[3].color = ColorDefine.colorGrayText;
        }

        myData = obj as HeroInfo;

        var config = Game.Data.GetPropConfig(myData.ID);

        mText[0].text = Game.Language.ConvertText(config.name);
        mImage[0].sprite = Game.Resource.LoadSprite(SpriteType.Avatar, config.sprite, mImage[0]);
        mImage[1].sprite = Game.Resource.LoadSprite(SpriteType.Common, "BGFrame_" + System.Enum.GetName(typeof(RareType), myData.config.rare), mImage[1]);
        mImage[2].sprite = Game.Resource.LoadSprite(SpriteType.Common, "Icon_" + System.Enum.GetName(typeof(CampType), config.camp), mImage[2]);
        mImage[3].sprite = Game.Resource.LoadSprite(SpriteType.Text, "Label_YiZhenWang", mImage[3]);

        mBtn[0].onClick.RemoveAllListeners();

        mBtn[0].onClick.AddListener(delegate () {
            itemIntCB(index);
        });

        // Clearing listeners before the branches leaves exactly one action listener for the
        // current data, since Init can run again on the same entry.
        mBtn[1].onClick.RemoveAllListeners();

        // Optional parts are hidden first, and each branch turns on only what it needs.
        mImage[3].gameObject.SetActive(false);
        mText[1].gameObject.SetActive(false);

        mText[2].gameObject.SetActive(myData.own);

        if (myData.own)
        {
            // For owned heroes, the label image and the action button's parent show only when
            // state is non-zero.
            mImage[3].gameObject.SetActive(myData.state != 0);
            mImage[4].gameObject.SetActive(false);

            mText[2].color = ColorDefine.colorGreenText;
            mText[2].text = Game.Language.ConvertText("YiYongYou");
            mBtn[1].transform.parent.gameObject.SetActive(myData.state != 0);
            mText[3].text = Game.Language.ConvertText("ZhiLiao");

            mBtn[1].onClick.AddListener(delegate () {
                itemArrCB(new ArrayList { index, 3 });
            });
        }
        else
        {
            if (myData.camp >=0)
            {
                mBtn[1].transform.parent.gameObject.SetActive(true);
                mImage[4].gameObject.SetActive(true);
                mText[1].gameObject.SetActive(true);
                mText[1].color = ColorDefine.colorWhiteText;
                // Progress reads held/needed, for example 30/50.
                mText[1].text = myData.config.unlockCost.lastNumber + "/" + myData.config.unlockCost.propAmount;

                if (myData.config.unlockCost.lastNumber >= myData.config.unlockCost.propAmount)
                {
                    mText[3].text = Game.Language.ConvertText("JieSuo");

                    mBtn[1].onClick.AddListener(delegate () {
                        itemArrCB(new ArrayList { index, 1 });
                    });
                }
                else
                {
                    // The button's parent is hidden here, while the code 2 listener stays attached
                    // to the button.
                    mBtn[1].transform.parent.gameObject.SetActive(false);
                    mText[3].text = Game.Language.ConvertText("HuoDe");

                    mBtn[1].onClick.AddListener(delegate () {
                        itemArrCB(new ArrayList { index, 2 });
                    });
                }
            }
            else
            {
                mBtn[1].transform.parent.gameObject.SetActive(false);
                mImage[4].gameObject.SetActive(false);
                mText[1].gameObject.SetActive(true);
                mText[1].color = ColorDefine.colorRedText;
                mText[1].text = Game.Language.ConvertText("ZhenYingBuTong");
            }
        }
    }

    public override void Recycle()
    {
        base.Recycle();
    }

    /// <summary>
    /// Empty override, so entries of this type do nothing on list ticks.
    /// </summary>
    public override void OnTimeUpdate(float deltaTime)
    {
        
    }
}
