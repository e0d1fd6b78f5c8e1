/*
 * Lazily created singleton that owns the xLua environment: Init runs the Lua/Main module, fetches
 * its global main table and binds onRpcMsg on it, so the first XLuaAgent.Instance call boots the
 * Lua side.
 */
using UnityEngine;
using System;

using XLua;
using ProtoBuf;
using LuaInterface;

public partial class XLuaAgent
{
    
    public static XLuaAgent Instance()
    {
        if (instance == null)
        {
            instance = new XLuaAgent();
            // Init runs after instance is assigned; if it throws, instance stays set and later
            // calls return it without retrying Init.
            instance.Init();
        }
        return instance;
    }

    #region Public Functions
    public void Init()
    {
        luaEnv = new LuaEnv();
        luaEnv.DoString("require 'Lua/Main'");
        main = luaEnv.Global.Get<LuaTable>("main");

        // 订阅rpc方法
        main.Set<string, Action<string, int, string, byte[]>>("onRpcMsg", onRpcMsg);
    }
	#endregion Public Functions

    #region Private Functions
    #endregion Private Functions


    #region Private Variables
    //--!!特别注意：要确保C#调用的对象和lua层的对象是同一个，不然引用关系容易混乱
    // --singleton实例
    private static XLuaAgent instance;

    # region luaInterface
    // --luaInterface初始化lua解释器
    private LuaEnv luaEnv;
    private LuaTable main;
    #endregion
    #endregion Private Variables
}
