/*
 * Base component for UI panels that subclasses override. The base hooks each panel into
 * Manager_UI's stack: InitPanel pushes it, and RemovePanel pops it and then runs a one-shot remove
 * callback with the panel's parameters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Panel : MonoBehaviour
{
    public CallbackWithArray removeCB;

    protected System.Collections.ArrayList parameters;

    public PanelID panelID;
    [HideInInspector]
    public PromptID promptID;
    [HideInInspector]
    public ToolTipID toolTipID;
    public PushOption pushOption;

    protected bool firstClick = true;
    public bool inited;

    protected List<string> languageList;

    protected PlayerData player;

    public virtual void InitPanel()
    {
        if (UILogic.Instance != null)
        {
            player = UILogic.Instance.GetPlayer();
        }
        firstClick = true;
        // pushOption has to be set before InitPanel, because it is passed to PushInPanel, which
        // also clears removeCB.
        Controller.Instance.ui.PushInPanel(gameObject, pushOption);
    }

    public virtual void InitPanelWithTab(int tabType)
    { }

    public virtual void RemovePanel()
    {
        // The panel is popped first, so the one below is current and visible before removeCB runs.
        // Clearing the callback afterwards makes it fire only once.
        Controller.Instance.ui.PushOutPanel(gameObject);
        if (removeCB != null)
        {
            removeCB(parameters);
            removeCB = null;
        }
    }

    public virtual void OnFrameUpdate()
    { }

    public virtual void OnTimeUpdate(float deltaTime)
    { }

    public virtual void ReloadData(int type)
    { }
    public virtual void ReloadData()
    { }
    public virtual void ReloadData(string content)
    { }
    public virtual void ReloadData(List<string> list)
    { }
    public virtual void ShowPanel()
    {
        gameObject.SetActive(true);
    }

    public virtual void HidePanel()
    {
        gameObject.SetActive(false);
    }

    public virtual void TweenComplete()
    { }

    protected virtual void SetActiveFalse()
    {
        gameObject.SetActive(false);
    }

    protected virtual void DestroyPanel()
    { }

    /// <summary>
    /// Destroys the object, unlike SetActiveFalse and HidePanel, which only deactivate it.
    /// </summary>
    protected virtual void DestroyPrompt()
    {
        Destroy(gameObject);
    }
}
