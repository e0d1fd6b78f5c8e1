/*
 * Shows a connection-problem popup whose message and visible button depend on an error code. Init
 * wires the three buttons once; on every call it relabels them, hides all three and shows one
 * according to the code. OperaterClicked recycles the popup and, for Close, sets the disconnect
 * flag on Main and loads the Restart scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tip_Disconnect : Tip_Base
{
    bool inited;

    public Text[] mText;
    public Button[] mBtn;

    /// <summary>
    /// These values are passed through OperaterClicked as ints and cast back, so they must stay
    /// distinct.
    /// </summary>
    enum Operater
    {
        Close = 10,
        Confirm = 12
    }

    public void Init(int errorCode)
    {
        if(!inited)
        {
            inited = true;

            transform.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            transform.GetComponent<RectTransform>().sizeDelta = Vector2.zero;

            mBtn[0].onClick.RemoveAllListeners();
            mBtn[0].onClick.AddListener(delegate
            {
                OperaterClicked((int)Operater.Confirm);
            });

            mBtn[1].onClick.RemoveAllListeners();
            mBtn[1].onClick.AddListener(delegate
            {
                OperaterClicked((int)Operater.Close);
            });

            mBtn[2].onClick.RemoveAllListeners();
            mBtn[2].onClick.AddListener(delegate
            {
                OperaterClicked((int)Operater.Close);
            });
        }

        mText[1].text = Game.Language.ConvertText("ChongLian");
        mText[2].text = Game.Language.ConvertText("GuanBi");
        mText[3].text = Game.Language.ConvertText("GuanBi");

        // Every button is hidden first so that a reused popup never keeps a button shown for an
        // earlier code.
        mBtn[0].gameObject.SetActive(false);
        mBtn[1].gameObject.SetActive(false);
        mBtn[2].gameObject.SetActive(false);

        // Codes 0, -2 and 3 show mBtn[2], which closes; code 4 shows mBtn[0], which confirms. Any
        // other code leaves the message key empty and shows no button.
        string message = "";
        switch(errorCode)
        {
            case 0:
                message = "YuFuWuQiDuanKaiLianJie";
                mBtn[2].gameObject.SetActive(true);
                break;

            case -2:
                message = "WangLuoCuowu";
                mBtn[2].gameObject.SetActive(true);
                break;

            case 3:
                message = "LianJieBuShangFuWuQi";
                mBtn[2].gameObject.SetActive(true);
                break;
            case 4:
                message = "FuWuQiWeiHuZhong";
                mBtn[0].gameObject.SetActive(true);
                break;
        }
        mText[0].text = Game.Language.ConvertText(message);
    }


    public void OperaterClicked(int operater)
    {
        Recycle();
        var op = (Operater)operater;

        switch (op)
        {
            // Confirm only recycles the popup.
            case Operater.Confirm:
                break;
            case Operater.Close:
                Main.Instance.disconnect = true;
                Main.Instance.LoadScene("Restart");
                break;
        }
    }
}
