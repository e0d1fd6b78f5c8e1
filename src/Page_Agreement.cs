/*
 * Agreement dialog that reports through closeCB: [0] on cancel, and [1, account, passward] on
 * confirm. Texts are relocalized on every Init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Page_Agreement : MonoBehaviour
{
    public CallbackWithArray closeCB;
    public Text[] mText;
    public Button[] mBtn;

    bool inited;
    List<string> languageList;

    public void Init(string account, string passward)
    {
        if (!inited)
        {
            inited = true;
            // The cancel listener captures nothing, so it is added only once.
            mBtn[0].onClick.AddListener(() =>
            {
                closeCB(new System.Collections.ArrayList() { 0 });
            });
            mText[0].color = ColorDefine.colorGrayText;
            mText[1].color = ColorDefine.colorGrayText;
            mText[2].color = ColorDefine.colorWhiteText;
        }
        // The confirm listener is rebound on every call so it captures the latest account and
        // password.
        mBtn[1].onClick.RemoveAllListeners();
        mBtn[1].onClick.AddListener(() =>
        {
            closeCB(new System.Collections.ArrayList() { 1, account, passward });
        });

        mText[0].text = Game.Language.ConvertText("QuXiao");
        mText[1].text = Game.Language.ConvertText("QueDing");
        mText[2].text = Game.Language.ConvertText("YongHuXieYi");
    }
}
