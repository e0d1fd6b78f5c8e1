/*
 * Shows one chat entry for a name string, with two buttons that report the entry's index and
 * either Operater.Chat or Operater.Close through itemArrCB, and a frame sprite that follows the
 * item's state. Init stores the name, wires both buttons and ends by setting Normal, so it must
 * run before the entry is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Item_Chat : Item_General 
{
    public Text[] mText;
    public Image[] mImg;
    public Button[] mBtn;

    public string myData;

    public override void Init(object obj)
    {
        myData = (string)obj;

        mBtn[0].onClick.RemoveAllListeners();
        mBtn[0].onClick.AddListener(delegate () {
            if (itemArrCB != null)
            {
                // Both buttons share one reused ArrayList, so it is cleared before each report to
                // hold exactly the index and the operation.
                parameters.Clear();
                parameters.Add(index);
                parameters.Add(Panel_Message.Operater.Chat);
                itemArrCB(parameters);
            }
        });

        mBtn[1].onClick.RemoveAllListeners();
        mBtn[1].onClick.AddListener(delegate () {
            if (itemArrCB != null)
            {
                parameters.Clear();
                parameters.Add(index);
                parameters.Add(Panel_Message.Operater.Close);
                itemArrCB(parameters);
            }
        });

        mText[0].color = Color.white;
        // The name is wrapped in a rich-text colour tag first, and the wrapped string is then
        // passed as the single value for the localized template.
        mText[0].text = "<Color=#0bdef4>";
        mText[0].text += myData;
        mText[0].text += "</Color>";
        mText[0].text = Game.Language.StringLoadValue(Game.Language.ConvertText("YuXXXDeLiaoTian"), new List<string> { mText[0].text });

        mText[1].color = ColorDefine.colorGrayText;
        mText[1].text = Game.Language.ConvertText("GuanBi");

        SetState(ItemState.Normal);
    }

    public override void SetState(ItemState state)
    {
        this.state = state;

        // Any state other than Normal uses the second frame sprite.
        if (state == ItemState.Normal)
        {
            mImg[0].sprite = Game.Resource.LoadSprite(SpriteType.Common, "Frame_LiaoTian_0", mImg[0]);
        }
        else
        {
            mImg[0].sprite = Game.Resource.LoadSprite(SpriteType.Common, "Frame_LiaoTian_1", mImg[0]);
        }
    }
}
