/*
 * Singleton that holds at most one object for each of ten slots: socket, http and https for
 * networking, plus data table, task, skill, NPC, battle, action state and avoid. A setter clears
 * and drops the object already in its slot, stores the new one and calls its Init; a clear method
 * calls ClearALL and empties the slot; a getter returns the slot, or null when it is empty.
 * OnFixedUpdate passes the tick to each filled slot in a fixed order.
 */
using System.Net.Sockets;
using UnityEngine;

public class ProxyManager
{
    private static ProxyManager _instance;

    /// <summary>
    /// Eight values, 1 to 8, while the class keeps ten slots; 0 has no name.
    /// </summary>
    public enum ProxyType
    {
        // 网络组件
        ProxyType_Basic = 1,
        // 表格组件
        ProxyType_DataTable = 2,
        // 任务组件
        ProxyType_Task = 3,
        // 技能组件
        ProxyType_Skill = 4,
        // 怪物组件
        ProxyType_NPC = 5,
        // 战场组件
        ProxyType_Battle = 6,
        // 状态机组件
        ProxyType_ActionState = 7,
        // 避障组件
        ProxyType_Avoid = 8
    }

    #region Public And Protected Functions
    /// <summary>
    /// Built on the first call with every slot empty; later calls return the same object.
    /// </summary>
    public static ProxyManager Instance()
    {
        if (_instance == null)
        {
            _instance = new ProxyManager();
        }
        return _instance;
    }
    
    #region Set Proxy
    
    /// <summary>
    /// Replacing runs ClearALL on the old object before Init on the new one. Passing the object
    /// already held clears it and then initializes it again; passing null empties the slot and then
    /// throws on the Init call.
    /// </summary>
    public void SetHttpProxy(Http _ps)
    {
        if (_httpProxy != null)
        {
            _httpProxy.ClearALL();
            _httpProxy = null;
        }
        _httpProxy = _ps;
        _httpProxy.Init();
    }

    /// <summary>
    /// Same replace order as the http setter: the old https object is cleared and dropped before
    /// the new one is stored and initialized.
    /// </summary>
    public void SethttpsProxy(https _ps)
    {
        if (_httpsProxy != null)
        {
            _httpsProxy.ClearALL();
            _httpsProxy = null;
        }
        _httpsProxy = _ps;
        _httpsProxy.Init();
    }
    

	/// <summary>
	/// Init's bool result is not checked, so a socket whose Init returns false is still kept.
	/// </summary>
	public void SetSocketProxy(NMSocket _ps)
	{
		if(_socketProxy != null)
		{
			_socketProxy.ClearALL();
			_socketProxy = null;
		}
		_socketProxy = _ps;
		_socketProxy.Init();
	}

    public void SetDataTableProxy(DataTableComponent _ps)
    {
        if (_dataTableProxy != null)
        {
            _dataTableProxy.ClearALL();
            _dataTableProxy = null;
        }
        // Assigning before Init means the slot already holds the new object if its Init throws.
        _dataTableProxy = _ps;
        _dataTableProxy.Init();
    }

    public void SetTaskProxy(TaskComponent _ps)
    {
        if (_taskProxy != null)
        {
            _taskProxy.ClearALL();
            _taskProxy = null;
        }
        _taskProxy = _ps;
        _taskProxy.Init();
    }

    public void SetSkillProxy(SkillComponent _ps)
    {
        if (_skillProxy != null)
        {
            _skillProxy.ClearALL();
            _skillProxy = null;
        }
        _skillProxy = _ps;
        _skillProxy.Init();
    }

    public void SetNPCProxy(NPCComponent _ps)
    {
        if (_npcProxy != null)
        {
            _npcProxy.ClearALL();
            _npcProxy = null;
        }
        _npcProxy = _ps;
        _npcProxy.Init();
    }

    public void SetBattleProxy(BattleComponent _ps)
    {
        if (_battleProxy != null)
        {
            _battleProxy.ClearALL();
            _battleProxy = null;
        }
        _battleProxy = _ps;
        _battleProxy.Init();
    }

    public void SetActionStateProxy(ActionStateComponent _ps)
    {
        if (_actionStateProxy != null)
        {
            _actionStateProxy.ClearALL();
            _actionStateProxy = null;
        }
        _actionStateProxy = _ps;
        _actionStateProxy.Init();
    }

    public void SetAvoidProxy(AvoidComponent _ps)
    {
        if (_avoidProxy != null)
        {
            _avoidProxy.ClearALL();
            _avoidProxy = null;
        }
        _avoidProxy = _ps;
        _avoidProxy.Init();
    }
    #endregion

    #region Update Proxy
    /// <summary>
    /// Ticks the filled slots in this order: http, https, socket, data table, task, skill, NPC,
    /// battle, action state, avoid; empty slots are skipped. A component that throws stops the ones
    /// after it for this tick.
    /// </summary>
    public void OnFixedUpdate()
    {
        if (_httpProxy != null)
        {
            _httpProxy.OnFixedUpdate();
        }
        if (_httpsProxy != null)
        {
            _httpsProxy.OnFixedUpdate();
        }
        if (_socketProxy != null)
        {
            _socketProxy.OnFixedUpdate();
        }
        if (_dataTableProxy != null)
        {
            _dataTableProxy.OnFixedUpdate();
        }
        if (_taskProxy != null)
        {
            _taskProxy.OnFixedUpdate();
        }
        if (_skillProxy != null)
        {
            _skillProxy.OnFixedUpdate();
        }
        if (_npcProxy != null)
        {
            _npcProxy.OnFixedUpdate();
        }
        if (_battleProxy != null)
        {
            _battleProxy.OnFixedUpdate();
        }
        if (_actionStateProxy != null)
        {
            _actionStateProxy.OnFixedUpdate();
        }
        if (_avoidProxy != null)
        {
            _avoidProxy.OnFixedUpdate();
        }
    }
    #endregion

    #region Get Proxy
    /// <summary>
    /// Returns null until SetHttpProxy runs and again after ClearHttpProxy; every getter below
    /// behaves the same way for its slot.
    /// </summary>
    public Http GetHttpProxy()
    {
        return _httpProxy;
    }

    public https GetHttpsProxy()
    {
        return _httpsProxy;
    }
    
    public NMSocket GetSocketProxy()
    {
        return _socketProxy;
    }

    public DataTableComponent GetDataTableProxy()
    {
        return _dataTableProxy;
    }

    public TaskComponent GetTaskProxy()
    {
        return _taskProxy;
    }

    public SkillComponent GetSkillProxy()
    {
        return _skillProxy;
    }

    public NPCComponent GetNPCProxy()
    {
        return _npcProxy;
    }

    public BattleComponent GetBattleProxy()
    {
        return _battleProxy;
    }

    public ActionStateComponent GetActionStateProxy()
    {
        return _actionStateProxy;
    }

    public AvoidComponent GetAvoidProxy()
    {
        return _avoidProxy;
    }
    #endregion

    #region Clear Proxy
    /// <summary>
    /// Does nothing when the slot is empty; otherwise ClearALL runs before the slot is nulled, and
    /// every clear method below follows this pattern.
    /// </summary>
    public void ClearHttpProxy()
    {
        if (_httpProxy != null)
        {
            _httpProxy.ClearALL();
            _httpProxy = null;
        }
    }

    public void ClearHttpsProxy()
    {
        if (_httpsProxy != null)
        {
            _httpsProxy.ClearALL();
            _httpsProxy = null;
        }
    }
    
    public void ClearSocketProxy()
    {
        if (_socketProxy != null)
        {
            _socketProxy.ClearALL();
            _socketProxy = null;
        }
    }

    public void ClearDataTableProxy()
    {
        if (_dataTableProxy != null)
        {
            _dataTableProxy.ClearALL();
            _dataTableProxy = null;
        }
    }

    public void ClearTaskProxy()
    {
        if (_taskProxy != null)
        {
            _taskProxy.ClearALL();
            _taskProxy = null;
        }
    }

    public void ClearSkillProxy()
    {
        if (_skillProxy != null)
        {
            _skillProxy.ClearALL();
            _skillProxy = null;
        }
    }

    public void ClearNPCProxy()
    {
        if (_npcProxy != null)
        {
            _npcProxy.ClearALL();
            _npcProxy = null;
        }
    }

    public void ClearBattleProxy()
    {
        if (_battleProxy != null)
        {
            _battleProxy.ClearALL();
            _battleProxy = null;
        }
    }

    public void ClearActionStateProxy()
    {
        if (_actionStateProxy != null)
        {
            _actionStateProxy.ClearALL();
            _actionStateProxy = null;
        }
    }

    public void ClearAvoidProxy()
    {
        if (_avoidProxy != null)
        {
            _avoidProxy.ClearALL();
            _avoidProxy = null;
        }
    }
    #endregion

    #endregion


    #region Private Functions

    #endregion


    #region Private Variables

	// 网络代理类
	private NMSocket _socketProxy = null;
    /// <summary>
    /// Slots start null; only the setters fill them, and only the setters and clear methods empty
    /// them.
    /// </summary>
    private Http _httpProxy = null;
    private https _httpsProxy = null;

    // 表格代理类
    private DataTableComponent _dataTableProxy = null;

    // 任务代理类
    private TaskComponent _taskProxy = null;

    // 技能代理类
    private SkillComponent _skillProxy = null;

    // 怪物代理类
    private NPCComponent _npcProxy = null;

    // 战场代理类
    private BattleComponent _battleProxy = null;

    // 状态机代理类
    private ActionStateComponent _actionStateProxy = null;

    // 避障代理类
    private AvoidComponent _avoidProxy = null;
    #endregion
}
