/*
 * Manages UI panels as a stack, backed by a pool of loaded panel objects. CreatePanel takes a
 * panel from the pool or loads its prefab, puts it on top under UILayerRoot and calls the panel's
 * InitPanel. The base InitPanel calls PushInPanel to put the panel on the stack and make it
 * current. Panel.RemovePanel calls PushOutPanel, which deactivates the pooled object and shows the
 * panel below again. panelCB fires after each push and pop, and time updates reach the current
 * panel, the first panel when it is Panel_Main, and the broadcast object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Manager_UI : MonoBehaviour
{
    public static CanvasScaler UIRoot = null;

    public static float UIScale = 1.0f;

    /// <summary>
    /// Loaded panel objects by PanelID. A panel is loaded once and reused, and RemovePanel
    /// deactivates it rather than destroying it.
    /// </summary>
    private Dictionary<PanelID, GameObject> mPanelObjectPool = new Dictionary<PanelID, GameObject>();

    /// <summary>
    /// Stack of pushed panels with the top at the end; the last entry is always
    /// mCurrentFunctionPanel.
    /// </summary>
    private List<GameObject> functionPanelManager = new List<GameObject>();

    public Callback panelCB;

    public Transform UILayerRoot;

    public BoardCast boardCast;

    private Panel mCurrentFunctionPanel;

    private Panel mFirstFunctionPanel;

    public PanelID firstPanelID;

    public PanelID currentPanelID;

    public Vector2 screenSize;

    public void Init()
    {
        if (firstPanelID != PanelID.None)
        {
            // The first panel is created during Init, so it sits at the bottom of the stack before
            // any other panel is pushed.
            mFirstFunctionPanel = CreatePanel(firstPanelID).GetComponent<Panel>();
        }
        screenSize = UILayerRoot.GetComponent<CanvasScaler>().referenceResolution;
        boardCast.Init();
    }

    public void OnFrameUpdate(float deltaTime)
    {
    }

    public void OnTimeUpdate(float deltaTime)
    {
        if (mCurrentFunctionPanel != null)
        {
            mCurrentFunctionPanel.OnTimeUpdate(deltaTime);
        }
        if (firstPanelID == PanelID.Panel_Main)
        {
            // The first panel keeps getting time updates when it is Panel_Main, even while other
            // panels are on top of it.
            mFirstFunctionPanel.OnTimeUpdate(deltaTime);
        }
        boardCast.OnTimeUpdate(deltaTime);
    }
    

    public GameObject CreatePanel(PanelID panelID)
    {
        GameObject panelObject = null;
        if (mPanelObjectPool.ContainsKey(panelID))
        {
            panelObject = mPanelObjectPool[panelID];
        }
        else
        {
            panelObject = Game.Resource.LoadUIObject("UI/NPanel/", panelID.ToString(), ResourceType.UI);
            if (panelObject == null)
            {
                Debug.LogError(panelID.ToString() + " 不存在!");
            }
            // The PanelID is written onto the loaded object before pooling, because AddPanelPool
            // reads it as the pool key.
            panelObject.GetComponent<Panel>().panelID = panelID;
            AddPanelPool(panelObject);
        }
        
        panelObject.gameObject.SetActive(true);
        RectTransform rect = panelObject.GetComponent<RectTransform>();
        // Re-parenting and SetAsLastSibling draw the panel above its siblings. The position, size
        // and scale reset clear whatever layout the object kept from its last use.
        rect.SetParent(UILayerRoot);
        rect.SetAsLastSibling();
        rect.localPosition = Vector2.zero;
        rect.sizeDelta = Vector2.zero;
        rect.localScale = Vector3.one;
        // The base InitPanel pushes the panel, so creating a panel that is already on the stack
        // only logs and leaves the stack unchanged.
        rect.GetComponent<Panel>().InitPanel();
        
        return panelObject;
    }

    public void AddPanelPool(GameObject panel)
    { 
        PanelID id = panel.GetComponent<Panel>().panelID;
        if (!mPanelObjectPool.ContainsKey(id))
        {
            mPanelObjectPool.Add(id, panel);
        }
    }

    public void RemovePanel(Panel panel)
    {        
        PanelID id = panel.panelID;
        if (mPanelObjectPool.ContainsKey(id))
        {
            mPanelObjectPool[id].SetActive(false);
            mPanelObjectPool[id].transform.SetParent(Controller.Instance.ui.UILayerRoot);
        }
        else
        {
            Debug.LogError("资源里有,不应该再出现了: " + id);
        }
    }

    public bool PushInPanel(GameObject panel, PushOption option)
    {
        if (functionPanelManager.Contains(panel))
        {
            Debug.Log("已存在面板‘" + functionPanelManager.Contains(panel) + "’");
            return false;
        }
        switch (option)
        {
            // Only HideCurrent hides the previous top panel; Overlay and Only leave it visible.
            case PushOption.HideCurrent:
                if (functionPanelManager.Count > 0)
                {
                    functionPanelManager[functionPanelManager.Count - 1].GetComponent<Panel>().HidePanel();
                }
                break;
            case PushOption.Overlay:
                break;
            case PushOption.Only:
                break;
        }
        mCurrentFunctionPanel = panel.GetComponent<Panel>();
        mCurrentFunctionPanel.pushOption = option;
        // removeCB is cleared on every push, so a remove callback has to be assigned after the
        // panel is pushed.
        mCurrentFunctionPanel.removeCB = null;
        functionPanelManager.Add(panel);
        currentPanelID = mCurrentFunctionPanel.panelID;
        if (panelCB != null)
        {
            panelCB();
        }

        // Keeps the broadcast object drawn above the panel that was just pushed.
        boardCast.transform.SetAsLastSibling();
        return true;
    }

    public void PushOutPanel(GameObject panel)
    {
        if (functionPanelManager.Count < 1 || !functionPanelManager.Contains(panel))
        {
            Debug.LogError("不存在面板‘" + panel.name + "’");
            return;
        }

        Panel p = panel.GetComponent<Panel>();
        RemovePanel(p);
        functionPanelManager.Remove(panel);
        if (functionPanelManager.Count == 0)
        {
            mCurrentFunctionPanel = null;
            currentPanelID = PanelID.None;
        }
        else if (functionPanelManager.Count > 0)
        {
            mCurrentFunctionPanel = functionPanelManager[functionPanelManager.Count - 1].GetComponent<Panel>();
            currentPanelID = mCurrentFunctionPanel.panelID;
            // The new top panel is shown again, which undoes a HideCurrent hide; it is shown
            // whatever option it was pushed with.
            mCurrentFunctionPanel.ShowPanel();
        }
        if (panelCB != null)
        {
            panelCB();
        }
    }

    public void BackToMain()
    {
        // Each RemovePanel pops the current panel and makes the one below current, so the loop
        // keeps popping until Panel_Main is on top.
        while (currentPanelID != PanelID.Panel_Main)
        {           
            mCurrentFunctionPanel.RemovePanel();
        }
    }

    public Panel CurrentPanel()
    {
        return mCurrentFunctionPanel;
    }

    public Panel FindPanel(PanelID panelID)
    {
        // Searches from the bottom of the stack upward and returns the first match, or null if
        // none matches.
        for (int i = 0; i < functionPanelManager.Count; i++)
        {
            Panel panel = functionPanelManager[i].GetComponent<Panel>();
            if (panel.panelID == panelID)
            {
                return panel;
            }
        }
        return null;
    }
}
