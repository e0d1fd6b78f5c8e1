/*
 * Shows a detail popup for one prop: its item view, localized name, description and income text.
 * Init sets the layout, text colours and close button once, then fills the content from the prop's
 * config on every call. Pressing the button recycles the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tip_Prop : Tip_Base
{
    public Text[] mText;
    public Button mBtn;
    public Item_Prop mProp;

    bool inited;

    public void Init(int propID)
    {
        if (!inited)
        {
            inited = true;

            transform.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            transform.GetComponent<RectTransform>().sizeDelta = Vector2.zero;

            // 初始化文本颜色
            for (int i = 0; i < mText.Length; i++)
            {
                mText[i].color = ColorDefine.colorBlackText;
            }

            mBtn.onClick.AddListener(delegate
            {
                Recycle();
            });
        }

        var config = Game.Data.GetPropConfig(propID);
        var info = config.ConfigToInfo();

        mProp.Init(info);
        mProp.DisplayState();

        mText[0].text = Game.Language.ConvertText(config.name);
        mText[1].text = Game.Language.ConvertText(config.describe);
        mText[2].text = Game.Language.ConvertText(config.income);
    }
}
