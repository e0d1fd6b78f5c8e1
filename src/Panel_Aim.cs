/*
 * Shows a panel with a tab button list and a list of aim entries, and routes clicks on them to
 * other panels. InitPanel wires the callbacks once, switches the button list on, and selects the
 * first tab. ButtonClicked either fills the aim list from the player's game events or opens the
 * task panel. A clicked aim entry is mapped to a destination panel, and then this panel closes so
 * Panel_Main can open that destination.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Aim : Panel
{
    public Image m_TitleImg;
    public Text[] m_Text;
    public Button[] m_Btn;

    public Item_ButtonList m_ButtonList;
    public Item_AimList m_AimList;

    private enum Operater
    {
        /// <summary>
        /// The value 10 travels as an int through OperationClicked and is cast back, so the
        /// listener and the check there must use the same value.
        /// </summary>
        Close = 10
    }

    public override void InitPanel()
    {
        base.InitPanel();

        // Colours, callbacks and the close listener are set only on the first init, so re-showing
        // the panel does not add duplicate click listeners.
        if (!inited)
        {
            inited = true;
            for (int i = 0; i < m_Text.Length; i++)
            {
                m_Text[i].color = ColorDefine.colorWhiteText;
            }

            m_AimList.itemIntCB = new CallbackWithInt(AimClicked);
            m_ButtonList.itemIntCB = new CallbackWithInt(ButtonClicked);
            m_ButtonList.Init();

            m_Btn[0].onClick.AddListener(() => OperationClicked((int)Operater.Close));
        }

        m_ButtonList.UpdateStateOn(true);

        m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Title_RiLi", m_TitleImg);

        m_Text[0].text = Game.Language.ConvertText("XiangMu");
        m_Text[1].text = Game.Language.ConvertText("CiShu");
        m_Text[2].text = Game.Language.ConvertText("CaoZuo");

     
        // Selecting tab 0 on every init resets the panel to its first tab.
        m_ButtonList.ItemClicked(0);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
    }

    public override void RemovePanel()
    {
        m_ButtonList.UpdateStateOn(false);
        base.RemovePanel();
    }

    public override void HidePanel()
    {
        base.HidePanel();
    }
    
    public override void OnTimeUpdate(float deltaTime)
    { }

    public void ButtonClicked(int index)
    {
        // While firstClick is set, one call passes without a sound and clears it; every later call
        // plays the click sound.
        if (firstClick)
            firstClick = false;
        else
            Controller.Instance.sound.PlayClickSound();

        PanelID btn = m_ButtonList.mData[index];
        switch (btn)
        {
			case PanelID.Panel_Aim:
                m_AimList.Init(player.gameEvents);
				break;
            case PanelID.Panel_Task:
                GameObject panelTask = Controller.Instance.ui.CreatePanel(btn);
                // This method is registered as the task panel's removeCB so this panel can react
                // when the task panel is removed.
                panelTask.GetComponent<Panel>().removeCB = new CallbackWithArray(RemovePanelCallback);
                break;
        }
    }

    public void RemovePanelCallback(System.Collections.ArrayList parameters)
    {
        // The first element is read as a PanelID. Panel_Task recreates the task panel with this
        // same callback. Panel_Main closes this panel. Panel_Gate closes this panel and also asks
        // Panel_Main to open the gate.
        PanelID index = (PanelID)parameters[0];
       
        switch (index)
        {
			case PanelID.Panel_Aim:
                m_ButtonList.ItemClicked(0);
         
				break;
            case PanelID.Panel_Task:
                GameObject panelTask = Controller.Instance.ui.CreatePanel(index);
                panelTask.GetComponent<Panel>().removeCB = new CallbackWithArray(RemovePanelCallback);
                break;
            case PanelID.Panel_Main:
                RemovePanel();
                break;
            case PanelID.Panel_Gate:
                RemovePanel();
                Panel_Main.Instance.ButtonClicked((int)index);
                break;
        }
    }

    public void OperationClicked(int operater)
    {
        Operater opera = (Operater)operater;

        if (opera == Operater.Close)
        {
            Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
            RemovePanel();
        }
    }
    
    public void AimClicked(int index)
    {
        Controller.Instance.sound.PlayClickSound();
        UserAttribute attribute = m_AimList.mData[index];
        PanelID panel = PanelID.None;
        // Several time attributes share one destination. For example, TimeArmy, TimeEmploye and
        // TimeTraining all lead to Panel_Strategy.
        switch (attribute)
        {
			case UserAttribute.TimePolicy:
			case UserAttribute.TimeProceeding:
			case UserAttribute.TimeLottery:
				panel = PanelID.Panel_Policy;
				break;
			case UserAttribute.TimeArmy:
			case UserAttribute.TimeEmploye:
			case UserAttribute.TimeTraining:
				panel = PanelID.Panel_Strategy;
				break;
		    case UserAttribute.TimeDiscover:
            case UserAttribute.TimeExpedite:
                panel = PanelID.Panel_Gate;
				break;
			case UserAttribute.TimeSalary:
				panel = PanelID.Panel_Master;
				break;
            case UserAttribute.TimeRoyalMission:
                // The royal mission entry stays inside this panel by switching to tab 1. It leaves
                // panel as None, so the close-and-open step below is skipped.
                m_ButtonList.ItemClicked(1);
                break;

        }
        if (panel != PanelID.None)
        {
				// This panel is removed before Panel_Main is told to open the destination, so the
				// two panels are not left open together.
				RemovePanel();
				Panel_Main.Instance.ButtonClicked((int)panel);
        }
    }
}
