/*
 * Shows a contact page: the first Init binds the close button to closeCB(10) and sets colours, and
 * every Init reloads both texts.
 */
using UnityEngine;
using UnityEngine.UI;


public class Page_Feedback : MonoBehaviour
{
    public CallbackWithInt closeCB;

    public Text[] mText;
    public Button[] mBtn;
    bool inited;

    public void Init()
    {
        if(!inited)
        {
            inited = true;
            // Clears any listeners already on the button before adding the close handler.
            mBtn[0].onClick.RemoveAllListeners();
            mBtn[0].onClick.AddListener(delegate
            {
                this.closeCB(10);
            });

            mText[0].color = ColorDefine.colorBlackText;
            mText[1].color = ColorDefine.colorBlackText;
        }

        mText[0].text = Game.Language.ConvertText("LianXiKeFu");
        mText[1].text = Game.Language.ConvertText("LianXiFangShi");
    }
}
