/*
 * Keeps one static name-to-callback table shared by every caller: callbacks are registered by
 * name, later invoked by that name, and the whole table can be emptied.
 */
using System.Collections.Generic;
using UnityEngine;

public class JSCS
{
    static Dictionary<string, JSCallback> callbacks = new Dictionary<string, JSCallback>();
    
    //注册函数
    public static bool RegisterCallback(string callbackName, JSCallback callback)
    {
        if (callbacks.ContainsKey(callbackName))
        {
            // A repeated name replaces the earlier callback, so registration returns true in every
            // case.
            callbacks[callbackName] = callback;
        }
        else
        {
            callbacks.Add(callbackName, callback);
        }
        return true;
    }
    //触发函数
    public static void ExcuteCallback(string callbackName)
    {
        if(callbacks.ContainsKey(callbackName))
        {
            callbacks[callbackName]();
        }
        else
        {
            // Unknown names are only logged as an error; nothing is thrown.
            Debug.LogError("没有" + callbackName + "这样的回调");
        }
    }
    
    //清空可能重复的回调
    public static void Clear()
    {
        callbacks.Clear();
    }
}

//统一回调方法
public delegate void JSCallback();
