/*
 * Shows one reward popup line: an icon, or the localized name when no sprite loads, followed by
 * "+" and the amount gained. The parts are then laid out centered inside a background at least
 * BGSize wide. OnTimeUpdate hands time to mTween to animate the line.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Reward : Item_General
{
    public RectTransform rect;
    public Tween_Height mTween;
    public Image[] mImg;
    public Text[] mText;
    public RectTransform[] mRect;
    public int propID;

    int BGSize = 260;
    int iconSize = 60;
    int spaceSize = 10;

    public PropData myData;
    public override void Init(object obj)
    {

        // Position and size are reset on every Init; 260 by 60 match BGSize and iconSize.
        rect.anchoredPosition = Vector2.zero;
        rect.sizeDelta = new Vector2(260, 60);

        myData = obj as PropData;
        propID = myData.propID;
        PropConfig config = Game.Data.GetPropConfig(myData.propID);
        // Head icons load from avatar sprites and all other rewards from item sprites. Both
        // branches hide the name text and show the icon.
        if (config.type == (int)PropType.HeadIcon)
        {
            mText[0].gameObject.SetActive(false);
            mImg[1].gameObject.SetActive(true);
            mImg[1].sprite = Game.Resource.LoadSprite(SpriteType.Avatar, config.sprite, mImg[1]);//该奖励为头像
        }
        else {
            mText[0].gameObject.SetActive(false);
            mImg[1].gameObject.SetActive(true);
            mImg[1].sprite = Game.Resource.LoadSprite(SpriteType.Item, config.sprite, mImg[1]);
        }
        // With no sprite, the name text is shown, which switches UpdatePosition to the name
        // layout.
        if (mImg[1].sprite == null) {
            mText[0].gameObject.SetActive(true);
            mText[0].text = Game.Language.ConvertText(config.name);
        }
        mText[1].color = ColorDefine.colorWhiteText;
        // On a local server lastNumber is itself the gain; otherwise the gain is propAmount minus
        // lastNumber.
        if(Main.Instance.localServer)
        {
            mText[1].text = "+" + myData.lastNumber.ToString();
        }
        else
        {
            mText[1].text = "+" + (myData.propAmount - myData.lastNumber);
        }
        UpdatePosition();
    }

    public void UpdatePosition() {

        // bgWidth starts at 80 and adds the content width. In the icon layout, an amount 50 wide
        // gives 80+50+60+10=200, which is below 260, so the background is 260 wide. position_X is
        // then (260-120)/2=70, placing the icon at 70 and the amount at 140.
        float position_X = 0;
        float bgWidth = 80;
        if (mText[0].gameObject.activeSelf)
        {
            // In the name layout the name sits at mRect[1], and the amount follows after the
            // name's width plus spacing.
            bgWidth += mText[1].preferredWidth + mText[0].preferredWidth + spaceSize;
            mRect[3].sizeDelta = new Vector2(bgWidth > BGSize ? bgWidth : BGSize, iconSize);
            position_X = (mRect[3].sizeDelta.x - (mText[1].preferredWidth + mText[0].preferredWidth + spaceSize)) / 2;
            mRect[1].anchoredPosition = new Vector2(position_X, 0);
            mRect[2].anchoredPosition = new Vector2(position_X + mText[0].preferredWidth + spaceSize, 0);
        }
        else {
            bgWidth +=  mText[1].preferredWidth + iconSize + spaceSize;
            mRect[3].sizeDelta = new Vector2(bgWidth > BGSize ? bgWidth : BGSize, iconSize);
            position_X = (mRect[3].sizeDelta.x - (mText[1].preferredWidth + iconSize + spaceSize)) / 2;
            mRect[0].anchoredPosition = new Vector2(position_X, 0);
            mRect[2].anchoredPosition = new Vector2(position_X + iconSize + spaceSize, 0);
        }        
    }

    public override void OnTimeUpdate(float deltaTime)
    {
        mTween.OnTimeUpdate(deltaTime);
    }
}
