/*
 * Lazily created singleton that sets up the Lua-side helpers: a loader and an AppFacade, both
 * ScriptableObject instances, and the MsgController that AppFacade reaches through
 * LuaAgent.Instance.
 */
using UnityEngine;
using System;

public class LuaAgent
{
    public static LuaAgent Instance()
    {
        if (instance == null)
        {
            instance = new LuaAgent();
            // instance is assigned before Init runs, which Init needs because it reaches the
            // controller through instance; if Init throws, later Instance calls return this
            // half-built object.
            instance.Init();
        }
        return instance;
    }

    #region Public Functions
    public void Init()
    {
        luaLoader = ScriptableObject.CreateInstance<BRAVATRALuaLoader>();
        app = ScriptableObject.CreateInstance<AppFacade>();

        try
        {
            m_MsgController = new MsgController();
            instance.m_MsgController.Init();
        }
        catch (Exception exception)
        {
            UnityEngine.Debug.LogError(exception.ToString());
            throw exception;
        }
    }
    #endregion Public Functions

    #region Public Variables
    // 消息控制器
    public MsgController m_MsgController;
    #endregion Pubilc Variables

    #region Private Functions
    #endregion Private Functions

    #region Private Variables
    // --singleton实例
    private static LuaAgent instance;

    # region luaInterface
    // --luaInterface初始化lua解释器
    AppFacade app;

    // --所有lua脚本save的地方
    BRAVATRALuaLoader luaLoader;

    #endregion
    #endregion Private Variables
}
