/*
 * Shows one guild row: the name, a member line made of the localized label, the member count and a
 * fixed /100, and a join label. The button reports index through itemIntCB. Text colours are set
 * only on the first Init: the last text is gray and the rest are white.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Guild : Item_General 
{
    public Text[] mText;

    public Button mBtn;

    private GuildData myData;

    public override void Init(object obj)
    {
        if (!inited)
        {
            inited = true;

            for (int i = 0; i < mText.Length; i++)
            {
                mText[i].color = ColorDefine.colorWhiteText;
            }

            mText[mText.Length - 1].color = ColorDefine.colorGrayText;
        }

        myData = obj as GuildData;

        mBtn.onClick.RemoveAllListeners();

        mBtn.onClick.AddListener(delegate () {
            itemIntCB(index);
        });

        mText[0].text = myData.guildName;
        mText[1].text = Game.Language.ConvertText("ChengYuan")+": "+myData.member + "/100";
        mText[2].text = Game.Language.ConvertText("JiaRu");
    }
}
