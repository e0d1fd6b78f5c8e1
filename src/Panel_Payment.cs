/*
 * Runs a payment-method chooser. Every button goes through OperationClicked, which stores the
 * result in the inherited parameters list: -1 for close or cancel, 0 for Alipay and 1 for Wechat.
 * Picking a method also moves the last m_Img entry under that method's image as a selection
 * marker. InitPanel wires the buttons once, refreshes the texts on every call and then preselects
 * Alipay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Payment : Panel
{
    public Text[] m_Text;
    public Image[] m_Img;
    public Button[] m_Btn;
    /// <summary>
    /// Alipay and Wechat are 0 and 1, so they also serve as indices into m_Img; the button actions
    /// start at 10, outside that index range.
    /// </summary>
    private enum Operater
    {
        Alipay,     //支付宝
        Wechat,     //微信

        Close = 10,//关闭
        Cancel = 11,//取消
        Confirm = 12,//确定
    }

    public override void InitPanel()
    {
        base.InitPanel();
        if (!inited)
        {
            inited = true;
            parameters = new ArrayList();

            m_Text[0].color = ColorDefine.colorGrayText;
            m_Text[1].color = ColorDefine.colorGrayText;
            m_Text[2].color = ColorDefine.colorBlackText;

            m_Btn[0].onClick.AddListener(delegate { OperationClicked((int)Operater.Close); });
            m_Btn[1].onClick.AddListener(delegate { OperationClicked((int)Operater.Cancel); });
            m_Btn[2].onClick.AddListener(delegate { OperationClicked((int)Operater.Confirm); });

            m_Btn[3].onClick.AddListener(delegate { OperationClicked((int)Operater.Alipay); });
            m_Btn[4].onClick.AddListener(delegate { OperationClicked((int)Operater.Wechat); });
        }

        m_Text[0].text = Game.Language.ConvertText("QuXiao");
        m_Text[1].text = Game.Language.ConvertText("QueDing");
        m_Text[2].text = Game.Language.ConvertText("QingXuanZeZhiFuFangShi");

        // Selecting Alipay here resets both the marker and parameters to 0 on every
        // initialization, so Confirm with no other choice reports Alipay.
        OperationClicked((int)Operater.Alipay);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
    }

    public override void RemovePanel()
    {
        base.RemovePanel();
    }

    public override void HidePanel()
    {
        base.HidePanel();
    }

    public override void OnTimeUpdate(float deltaTime)
    {

    }

    public void OperationClicked(int operater)
    {
        Operater t_operater = (Operater)operater;

        switch (t_operater)
        {
            case Operater.Close:
            case Operater.Cancel:
                Controller.Instance.sound.PlayClickSound();
                parameters.Clear();
                parameters.Add(-1);
                RemovePanel();
                break;
            case Operater.Alipay:
                parameters.Clear();
                parameters.Add(0);
                // The marker is the final m_Img entry, so m_Img needs at least three entries.
                // Reparenting it and zeroing its anchored position places it at the anchor of
                // m_Img[0] or m_Img[1].
                m_Img[m_Img.Length - 1].transform.SetParent(m_Img[operater].transform);
                m_Img[m_Img.Length - 1].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                break;
            case Operater.Wechat:
                parameters.Clear();
                parameters.Add(1);
                m_Img[m_Img.Length - 1].transform.SetParent(m_Img[operater].transform);
                m_Img[m_Img.Length - 1].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                break;
            // Confirm leaves parameters untouched, so they still hold the 0 or 1 set by the last
            // method selection.
            case Operater.Confirm:
                RemovePanel();
                break;
        }
    }
}
