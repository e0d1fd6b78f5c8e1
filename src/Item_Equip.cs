/*
 * Shows one equipment item: its icon, plus a quality frame named from the RareType name of
 * config.quality. Clicks report index through itemIntCB. When obj is not a PropData, both sprites
 * keep what they showed before.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Equip : Item_General 
{
    public Image[] mImg;

    public Button mBtn;

    public PropData myData;

    public override void Init(object obj)
    {
        myData = obj as PropData;

        mBtn.onClick.RemoveAllListeners();
        mBtn.onClick.AddListener(delegate () {
            itemIntCB(index);
        });

        if (myData != null)
        {
            var config = Game.Data.GetPropConfig(myData.propID);
            mImg[0].sprite = Game.Resource.LoadSprite(SpriteType.Item, config.sprite, mImg[0]);
            mImg[1].sprite = Game.Resource.LoadSprite(SpriteType.Common, "BGFrame_" + System.Enum.GetName(typeof(RareType), config.quality), mImg[1]);
        }
    }
}
