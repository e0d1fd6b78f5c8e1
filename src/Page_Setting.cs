/*
 * Sets up a settings page once: Init creates an empty string list and wires the first button so
 * that pressing it calls closeCB with 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Page_Setting : MonoBehaviour
{
    bool inited;

    public CallbackWithInt closeCB;

    public Text[] mText;
    public Button[] mBtn;

    System.Collections.Generic.List<string> languageList;

    public void Init()
    {
        if (!inited)
        {
            inited = true;

            languageList = new System.Collections.Generic.List<string>();

            mBtn[0].onClick.AddListener(delegate
            {
                closeCB(0);
            });
        }
    }
}
