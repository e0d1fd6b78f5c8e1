/*
 * Shows one resource counter. Init resolves the given PropType to its config, loads the icon and
 * rebinds the button. ResourceUpdate then writes the player's current amount for that resource.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Resource : Item_General
{
    public Text mText;
    public Image mImg;
    public Button mBtn;
    PropConfig myData;
    PlayerData player;
    public override void Init(object obj)
    {

        if (!inited)
        {
            inited = true;
            mText.color = ColorDefine.colorWhiteText;
        }

        player = UILogic.Instance.GetPlayer();
        // obj is a boxed PropType, and its integer value is used as the prop config ID.
        myData = Game.Data.GetPropConfig((int)((PropType)obj));
        mImg.sprite = Game.Resource.LoadSprite(SpriteType.Item, myData.sprite, mImg);
        // The text starts empty, so types that the switch in ResourceUpdate does not handle
        // display nothing.
        mText.text = "";
        mBtn.onClick.RemoveAllListeners();
        mBtn.onClick.AddListener(() => {
            itemIntCB(index);
        });
        ResourceUpdate();
    }


    public void ResourceUpdate() {

        // Only these five types show an amount. player is fetched during Init, so later updates
        // read that same PlayerData object.
        switch ((PropType)myData.ID)
        {
            case PropType.Gold://黄金
            case PropType.Gem:
            case PropType.Physical://体力
            case PropType.Knowledge://知识
            case PropType.Exploit://战功
                mText.text = player.PropAmount(myData.ID).ToString();
                break;
        }
    }
}
