/*
 * Handles the exchange-code page. Init wires the close and confirm buttons once and sets the
 * labels. ConfirmClick sends the entered text unless it is empty, and ExchangeCode turns the
 * response code into a reward tip or a message key.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Page_Exchange : MonoBehaviour
{
    public CallbackWithInt closeCB;

    public Text[] mText;
    public InputField mIput;
    public Button[] mBtn;
    bool inited;
    
    public void Init()
    {
        if(!inited)
        {
            inited = true;
            

            mText[0].color = ColorDefine.colorWhiteText;
            mText[1].color = ColorDefine.colorWhiteText;
            mText[2].color = ColorDefine.colorGrayText;

            mBtn[0].onClick.AddListener(delegate
            {
                this.closeCB(10);
            });
            mBtn[1].onClick.AddListener(delegate
            {
                ConfirmClick();
            });
        }

        mText[0].text = Game.Language.ConvertText("QingShuRuDuiHuanMa");
        mText[2].text = Game.Language.ConvertText("DuiHuan");
    }

    public void ConfirmClick()
    {
        Controller.Instance.sound.PlayClickSound();
        // Reads the displayed text component mText[1] rather than mIput.text.
        if (string.IsNullOrEmpty(mText[1].text))
        {
            BoardCast.Instance.BoardMessage("QingShuRuDuiHuanMa", BoardType.Self);
            return;
        }

        UILogic.Instance.Request_ExchangeCode(mText[1].text, ExchangeCode);
    }

    /// <summary>
    /// parameters[0] is the result code and parameters[2] says whether to show a reward tip. Codes
    /// not listed show no message.
    /// </summary>
    public void ExchangeCode(ArrayList parameters)
    {
        switch ((GenerError)parameters[0])
        {
            case GenerError.OK:
                {
                    if ((bool)parameters[2])
                    {
                        Transform tipTrans = mBtn[1].transform;
                        Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1, tipTrans, ResourceType.UI).GetComponent<Tip_PropReward>().Init(UILogic.Instance.GetPlayer().LastReward());
                    }

                    // Both the text component and the input field are cleared, so the field
                    // appears empty after a successful exchange.
                    mText[1].text = "";
                    mIput.text = "";
                }
                break;

            case GenerError.ALREADY_EXIST:
                BoardCast.Instance.BoardMessage("DuiHuanMaYiBeiShiYong", BoardType.Self);
                break;

            case GenerError.NOT_CORRENT:
                BoardCast.Instance.BoardMessage("DuiHuanMaFeiFaZiFu", BoardType.Self);
                break;

            case GenerError.NOT_EXIST:
                BoardCast.Instance.BoardMessage("DuiHuanMaBuCunZai", BoardType.Self);
                break;

            case GenerError.TooMuch:
                BoardCast.Instance.BoardMessage("DuiHuanMaYiJingLingQuGuoTongLeiXing", BoardType.Self);
                break;
        }
    }
}
