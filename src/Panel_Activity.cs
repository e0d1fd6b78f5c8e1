/*
 * A panel whose lifecycle overrides only defer to the base Panel and whose per-frame time update
 * does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Activity : Panel
{
    public Button[] m_TopBtn;
    public Text[] m_TopText;
  
    public override void InitPanel()
    {
        base.InitPanel();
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
    { }
   
   
}
