/*
 * A selection slot that holds a hero or is empty. Clicking a hero whose state is 0 sends [index,
 * current state] through itemArrCB so the list can toggle it. This happens only while
 * currentSelectAmount is below maxSelectAmount or the slot is already highlighted, so a full
 * selection can still shrink. SelectAmount keeps the count current, and SetState shows the overlay
 * images.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Item_HeroSelect : Item_General 
{
    public Text[] mText;
    public Image[] mImage;
    public Button[] mBtn;

    public int heroID;
    public int maxSelectAmount;
    public int currentSelectAmount;

    private HeroInfo myData;

    public override void Init(object obj)
    {
        if (!inited)
        {
            inited = true;

            mText[0].color = ColorDefine.colorRedText;

            // Added once under inited rather than cleared and re-added, so the single listener
            // keeps calling ItemClicked across re-inits. maxSelectAmount is fixed at 3 here.
            mBtn[0].onClick.AddListener(delegate () {
                ItemClicked();
            });

            maxSelectAmount = 3;
        }

        myData = obj as HeroInfo;
        // heroID 0 marks an empty slot.
        heroID = 0;
        if (myData != null)
        {
            heroID = myData.ID;
            mImage[0].enabled = true;
            mImage[0].sprite = Game.Resource.LoadSprite(SpriteType.Avatar, myData.config.sprite, mImage[0]);
            mImage[1].sprite = Game.Resource.LoadSprite(SpriteType.Common, "BGFrame_" + System.Enum.GetName(typeof(RareType), myData.config.rare), mImage[1]);
            mText[0].text = "";

            // Positive and negative state each show their own label; state 0 shows none.
            if (myData.state > 0)
            {
                mText[0].text = Game.Language.ConvertText("ZhenWang");
            }
            else if (myData.state < 0)
            {
                mText[0].text = Game.Language.ConvertText("TaoPao");
            }
        }
        else
        {
            mImage[0].enabled = false;
            // An empty slot hides the avatar and uses the frame for RareType value 1.
            mImage[1].sprite = Game.Resource.LoadSprite(SpriteType.Common, "BGFrame_" + System.Enum.GetName(typeof(RareType), 1), mImage[1]);
            mText[0].text = "";
        }

        SetState(ItemState.Normal);
    }

    public override void SetState(ItemState state)
    {
        this.state = state;

        switch (state)
        {
            case ItemState.Normal:
                // In Normal, image 2 stays on only for heroes with non-zero state. HighLight shows
                // images 2 and 3 for any slot.
                if (myData != null && myData.state != 0)
                {
                    mImage[2].gameObject.SetActive(true);
                }
                else
                {
                    mImage[2].gameObject.SetActive(false);
                }
                
                mImage[3].gameObject.SetActive(false);
                break;
            case ItemState.HighLight:
                mImage[2].gameObject.SetActive(true);
                mImage[3].gameObject.SetActive(true);
                break;
        }
    }

    public void ItemClicked()
    {
        // Empty slots and heroes with non-zero state ignore clicks entirely, itemIntCB included.
        if (myData == null)
        {
            return;
        }

        if (myData.state != 0)
        {
            return;
        }

        // With maxSelectAmount 3 and 2 selected, any click sends. With 3 selected, only a
        // highlighted slot sends, and its HighLight state tells the list to turn it Normal.
        if (itemArrCB != null)
        {
            //1.可以上阵
            if (currentSelectAmount < maxSelectAmount)
            {
                itemArrCB(new ArrayList { index, state });
            }
            //2.不能上阵但是可以取消
            else if(currentSelectAmount == maxSelectAmount && state == ItemState.HighLight)
            {
                itemArrCB(new ArrayList { index, state });
            }
        }

        if (itemIntCB != null)
        {
            // itemIntCB fires even when the selection limit held back itemArrCB.
            itemIntCB(index);
        }
    }

    public void SelectAmount(int amount)
    {
        currentSelectAmount = amount;
    }

    public void InitAsSolider(int camp,int state)
    {
        // Only the avatar sprite changes; it is named from the CampType name plus _2.
        mImage[0].sprite = Game.Resource.LoadSprite(SpriteType.Common, "Icon_" + System.Enum.GetName(typeof(CampType), camp)+"_2", mImage[0]);
    }
}
