/*
 * Holds buttons, texts and images for a reward panel whose first InitPanel only marks it
 * initialized and creates an empty language list. The other overrides defer to the base Panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Reward : Panel
{
    public Button[] m_Btn;
    public Text[] m_Text;
    public Image[] m_Image;


    public override void InitPanel()
    {
        base.InitPanel();
        if (!inited)
        {
            inited = true;
            languageList = new List<string>();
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

    public void ReloadData(PropData[] reward)
    {
    }
}
