/*
 * Shows one hero in a view list with name, avatar, rarity frame and camp icon; the button reports
 * index through itemIntCB. SetState swaps between the Normal and HighLight looks, and Init always
 * resets the entry to Normal.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_HeroView : Item_General 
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
        }

        mBtn[0].onClick.RemoveAllListeners();

        mBtn[0].onClick.AddListener(delegate () {
            itemIntCB(index);
        });

        myData = obj as HeroInfo;

        var config = Game.Data.GetPropConfig(myData.ID);

        mText[0].text = Game.Language.ConvertText(config.name);
        mImage[0].sprite = Game.Resource.LoadSprite(SpriteType.Avatar, config.sprite, mImage[0]);
        mImage[1].sprite = Game.Resource.LoadSprite(SpriteType.Common, "BGFrame_" + System.Enum.GetName(typeof(RareType), myData.config.rare), mImage[1]);
        mImage[2].sprite = Game.Resource.LoadSprite(SpriteType.Common, "Icon_" + System.Enum.GetName(typeof(CampType), config.camp), mImage[2]);

        // Image 3 shows only for heroes not owned.
        mImage[3].gameObject.SetActive(!myData.own);

        SetState(ItemState.Normal);
    }

    public override void SetState(ItemState state)
    {
        this.state = state;

        switch (state)
        {
            case ItemState.Normal:
                mImage[4].gameObject.SetActive(true);
                // Normal shows image 4 and keeps image 5 almost invisible at alpha 1/255, about
                // 0.004. HighLight hides image 4, makes image 5 opaque and turns the name orange.
                mImage[5].color = new Color(1, 1, 1, 1f/255);
                mText[0].color = ColorDefine.colorBlackText;
                break;
            case ItemState.HighLight:
                mImage[4].gameObject.SetActive(false);
                mImage[5].color = new Color(1, 1, 1, 1);
                mText[0].color = ColorDefine.colorOrangeText;
                break;
        }
    }
}
