/*
 * Shows one sign-in reward from a PropInfo: an icon, a rarity frame and the amount. mImg[2] is
 * visible only at level 1, and mImg[3] with its label only at level 0. Clicks forward the row
 * index if a callback is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Sign : Item_General
{
    public Button mBtn;
    public Text mText;
    public Image[] mImg;
    public PropInfo myData;

    public override void Init(object obj)
    {
        if (!inited)
        {
            inited = true;
            mText.color = Color.white;
        }
        mBtn.onClick.RemoveAllListeners();
        mBtn.onClick.AddListener(() =>
        {
            if (itemIntCB != null)
                itemIntCB(index);
        });
        myData = obj as PropInfo;
        mImg[0].sprite = Game.Resource.LoadSprite(SpriteType.Item, myData.config.sprite, mImg[0]);
        mImg[1].sprite = Game.Resource.LoadSprite(SpriteType.Common, "BGFrame_" + System.Enum.GetName(typeof(RareType), myData.config.quality), mImg[1]);
        mImg[2].gameObject.SetActive(myData.level == 1);
        mImg[3].gameObject.SetActive(myData.level == 0);
        mImg[3].sprite = Game.Resource.LoadSprite(SpriteType.Text, "Label_KeLing", mImg[3]);
        mText.text = myData.amount.ToString();
    }
}
