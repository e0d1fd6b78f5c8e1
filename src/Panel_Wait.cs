/*
 * Shows a single line of text passed in through ReloadData, with its colour set on the first
 * InitPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Wait : Panel
{
    public Text[] m_Text;

    private enum Operater
    {
        Close = 10,
        Cancel,
        Confirm,
    }

    public override void InitPanel()
    {
        base.InitPanel();
        if (!inited)
        {
            inited = true;

            m_Text[0].color = ColorDefine.colorWhiteText;
        }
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

    /// <summary>
    /// The content string replaces the text as given.
    /// </summary>
    public override void ReloadData(string content)
    {
        m_Text[0].text = content;
    }

}
