/*
 * Singleton that creates a loader and an AppFacade as ScriptableObject instances on first use;
 * creation failures are logged and rethrown.
 */
using UnityEngine;

using System;
using ProtoBuf;
using LuaInterface;

/// <summary>
/// lua接口导出类。目前网络相关接口导出
/// </summary>
public class LuaInterfaceAgent
{
	//--!!特别注意：要确保C#调用的对象和lua层的对象是同一个，不然引用关系容易混乱
	// --lua调用PBC实例
    private static LuaTable pb;

    // --singleton实例
    private static LuaInterfaceAgent instance;
    
    public static LuaInterfaceAgent Instance()
    {
        if (instance == null)
        {
			try
			{
				instance = new LuaInterfaceAgent();
				// Init writes through the static instance, so it must run only after the
				// assignment above; after a throw, instance stays set and is not rebuilt.
				instance.Init();
			}
			catch (Exception exception)
			{
				UnityEngine.Debug.LogError(exception.ToString());
				throw exception;
			}
        }
        return instance;
    }

    # region luaInterface
	// --luaInterface初始化lua解释器
    private AppFacade app;

    // --所有lua脚本save的地方
    private BRAVATRALuaLoader luaLoader;

    #endregion

    public void Init()
    {
        instance.luaLoader = ScriptableObject.CreateInstance<BRAVATRALuaLoader>();
        instance.app = ScriptableObject.CreateInstance<AppFacade>();
    }
}
