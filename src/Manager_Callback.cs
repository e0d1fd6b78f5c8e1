/*
 * A registry of named listeners for four callback shapes: no argument, int, object and ArrayList.
 * Each shape has its own name-to-list table, so one name can exist in several tables
 * independently. Registering appends to the name's list unless an equal delegate is already there;
 * in that case it logs and returns false. Removing deletes that delegate. ExcuteCallback runs a
 * name's list in registration order. ClearCallback drops a name from all four tables, and
 * ClearAllCallback empties everything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 回调函数管理
/// </summary>
public class Manager_Callback
{

    #region 属性

    //回调函数表
    private Dictionary<string,List<Callback>> mCallbackFunction;
    //带参数回调函数表
    private Dictionary<string,List<CallbackWithInt>> mCallbackFunctionWithInt;
    /// <summary>
    /// Name to listeners taking one object argument. Filled by RegisterCallbackWithObjectListener
    /// rather than an overload.
    /// </summary>
    private Dictionary<string,List<CallbackWithObject>> mCallbackFunctionWithParameter;
    /// <summary>
    /// Name to listeners taking an ArrayList.
    /// </summary>
    private Dictionary<string, List<CallbackWithArray>> mCallbackFunctionWithArray;
    #endregion

    #region 方法

    /// <summary>
    /// Creates all four tables, so the other methods index them without null checks.
    /// </summary>
    public Manager_Callback()
	{
        //初始化变量
        mCallbackFunction = new Dictionary<string,List<Callback>>();
        mCallbackFunctionWithParameter = new Dictionary<string, List<CallbackWithObject>>();
        mCallbackFunctionWithArray = new Dictionary<string, List<CallbackWithArray>>();
        mCallbackFunctionWithInt = new Dictionary<string, List<CallbackWithInt>>();
	}
	
    #region 添加监听方法
    /// <summary>
    /// 注册监听方法
    /// </summary>
    /// <param name="callbackName"></param>
    /// <param name="callback"></param>
    public bool RegisterCallbackListener(string callbackName, Callback callback)
    {
        
        //没有该事件类型则创建
        if (!mCallbackFunction.ContainsKey(callbackName))
        {
            // An empty list is created on the first registration of a name. After all its
            // listeners are removed the list remains, so ExcuteCallback still finds the name.
            List<Callback> list = new List<Callback>();
            mCallbackFunction.Add(callbackName, list);
        }
        //检查是否已有相同事件的回调函数
        if (mCallbackFunction[callbackName].Contains(callback))
        {
            // Contains compares delegates by method and target. Re-registering the same method of
            // the same object is therefore rejected even through a new delegate instance. A null
            // callback is accepted once and later skipped with an error log.
            Debug.Log("重复注册回调函数");
            return false;
        }
        //添加回调函数到字典中
        mCallbackFunction[callbackName].Add(callback);

        return true;
    }

    /// <summary>
    /// Same rules as the no-argument overload, applied to the int table.
    /// </summary>
    public bool RegisterCallbackListener(string callbackName, CallbackWithInt callback)
    {
        if (!mCallbackFunctionWithInt.ContainsKey(callbackName))
        {
            List<CallbackWithInt> list = new List<CallbackWithInt>();
            mCallbackFunctionWithInt.Add(callbackName, list);
        }
        //检查是否已有相同事件的回调函数
        if (mCallbackFunctionWithInt[callbackName].Contains(callback))
        {
            Debug.Log("重复注册回调函数");
            return false;
        }
        //添加回调函数到字典中
        mCallbackFunctionWithInt[callbackName].Add(callback);

        return true;
    }

    /// <summary>
    /// 注册带参数的监听方法
    /// </summary>
    /// <param name="callbackName"></param>
    /// <param name="callback"></param>
    public bool RegisterCallbackWithObjectListener(string callbackName, CallbackWithObject callback)
    {
        // Same rules, applied to the object table.
        if (!mCallbackFunctionWithParameter.ContainsKey(callbackName))
        {
            List<CallbackWithObject> list = new List<CallbackWithObject>();
            mCallbackFunctionWithParameter.Add(callbackName, list);
        }
        //检查是否已有相同事件的回调函数
        if (mCallbackFunctionWithParameter[callbackName].Contains(callback))
        {
            Debug.Log("重复注册回调函数");
            return false;
        }
        //添加回调函数到字典中
        mCallbackFunctionWithParameter[callbackName].Add(callback);

        return true;

    }

    /// <summary>
    /// Same rules, applied to the ArrayList table.
    /// </summary>
    public bool RegisterCallbackListener(string callbackName, CallbackWithArray callback)
    {
        if (!mCallbackFunctionWithArray.ContainsKey(callbackName))
        {
            List<CallbackWithArray> list = new List<CallbackWithArray>();
            mCallbackFunctionWithArray.Add(callbackName, list);
        }
        //检查是否已有相同事件的回调函数
        if (mCallbackFunctionWithArray[callbackName].Contains(callback))
        {
            Debug.Log("重复注册回调函数");
            return false;
        }
        //添加回调函数到字典中
        mCallbackFunctionWithArray[callbackName].Add(callback);

        return true;

    }

    #endregion

    #region 移除监听方法
    /// <summary>
    /// 移除注册监听方法
    /// </summary>
    /// <param name="callbackName"></param>
    /// <param name="callback"></param>
    public bool RemoveCallbackListener(string callbackName, Callback callback)
    {
        //如果存在事件类型和回调函数则进行移除
        if (mCallbackFunction.ContainsKey(callbackName) && mCallbackFunction[callbackName].Contains(callback))
        {
            // The name's list stays in the table even when this empties it.
            mCallbackFunction[callbackName].Remove(callback);
            return true;
        }

        return false;
    }

    /// <summary>
    /// 移除带参数的监听方法
    /// </summary>
    /// <param name="callbackName"></param>
    /// <param name="callback"></param>
    public bool RemoveCallbackWithObjectListener(string callbackName, CallbackWithObject callback)
    {
        //如果存在事件类型和回调函数则进行移除
        if (mCallbackFunctionWithParameter.ContainsKey(callbackName) && mCallbackFunctionWithParameter[callbackName].Contains(callback))
        {
            mCallbackFunctionWithParameter[callbackName].Remove(callback);
            return true;
        }
        return false;
    }

    public bool RemoveCallbackListener(string callbackName, CallbackWithArray callback)
    {
        if (mCallbackFunctionWithArray.ContainsKey(callbackName) && mCallbackFunctionWithArray[callbackName].Contains(callback))
        {
            mCallbackFunctionWithArray[callbackName].Remove(callback);
            return true;
        }
        return false;

    }

    public bool RemoveCallbackListener(string callbackName, CallbackWithInt callback)
    {
        if (mCallbackFunctionWithInt.ContainsKey(callbackName) && mCallbackFunctionWithInt[callbackName].Contains(callback))
        {
            mCallbackFunctionWithInt[callbackName].Remove(callback);
            return true;
        }
        return false;

    }
    #endregion

    #region 执行方法
    /// <summary>
    /// 执行监听方法
    /// </summary>
    /// <param name="callbackName"></param>
    public bool ExcuteCallback(string callbackName)
    {
        // The result says whether the name has a list, not whether anything ran: an emptied list
        // returns true after zero calls. A listener that registers or removes under the same name
        // during the loop makes the foreach throw.
        if (mCallbackFunction.ContainsKey(callbackName))
        {
            foreach (var theCallback in mCallbackFunction[callbackName])
            {
                // A null entry is logged and skipped, and the remaining listeners still run.
                if (theCallback == null)
                {
                    Debug.LogError("空的回调函数! " + callbackName);
                }
                else
                {
                    theCallback();
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 执行带参数的监听方法
    /// </summary>
    /// <param name="callbackName"></param>
    public bool ExcuteCallback(string callbackName, object parameter)
    {
        if (mCallbackFunctionWithParameter.ContainsKey(callbackName))
        {
            foreach (var theCallback in mCallbackFunctionWithParameter[callbackName])
            {
                if (theCallback == null)
                {
                    Debug.LogError("空的回调函数! " + callbackName);
                }
                else
                {
                    theCallback(parameter);
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 执行带整型参数的监听方法
    /// </summary>
    /// <param name="callbackName"></param>
    /// <param name="parameter"></param>
    /// <returns></returns>
    public bool ExcuteCallback(string callbackName, int parameter)
    {
        // Overloads are chosen by static type. ExcuteCallback("x", 5) binds here rather than to
        // the object overload, so object listeners under "x" are not called.
        if (mCallbackFunctionWithInt.ContainsKey(callbackName))
        {
            foreach (var theCallback in mCallbackFunctionWithInt[callbackName])
            {
                if (theCallback == null)
                {
                    Debug.LogError("空的回调函数! " + callbackName);
                }
                else
                {
                    theCallback(parameter);
                }
            }
            return true;
        }
        return false;
    }

    public bool ExcuteCallback(string callbackName, ArrayList parameters)
    {
        if (mCallbackFunctionWithArray.ContainsKey(callbackName))
        {
            List<CallbackWithArray> CallbackWithArrayList = mCallbackFunctionWithArray[callbackName];
            // Unlike the other overloads, this one logs when the list is empty, but it still
            // returns true.
            if (CallbackWithArrayList.Count > 0)
            {
                foreach (var theCallback in CallbackWithArrayList)
                {
                    if (theCallback == null)
                    {
                        Debug.LogError("空的回调函数! " + callbackName);
                    }
                    else
                    {
                        theCallback(parameters);
                    }
                }
            }
            else
            {
                Debug.Log("CallBack NULL");
            }
            return true;
        }
        return false;
    }
    #endregion

    #region 清理方法
    /// <summary>
    /// 清理某特定类型的回调函数
    /// </summary>
    /// <param name="callbackName"></param>
    public void ClearCallback(string callbackName)
    {
        // Absent names are ignored. A name is removed from every table that holds it, along with
        // all its listeners.
        if (mCallbackFunction.ContainsKey(callbackName))
        {
            mCallbackFunction.Remove(callbackName);
        }
        if (mCallbackFunctionWithParameter.ContainsKey(callbackName))
        {
            mCallbackFunctionWithParameter.Remove(callbackName);
        }
        if (mCallbackFunctionWithArray.ContainsKey(callbackName))
        {
            mCallbackFunctionWithArray.Remove(callbackName);
        }
        if (mCallbackFunctionWithInt.ContainsKey(callbackName))
        {
            mCallbackFunctionWithInt.Remove(callbackName);
        }
    }

    /// <summary>
    /// 清理所有的回调函数
    /// </summary>
    public void ClearAllCallback()
    {
        // Registrations made after this start from fresh lists.
        mCallbackFunction.Clear();
        mCallbackFunctionWithArray.Clear();
        mCallbackFunctionWithParameter.Clear();
        mCallbackFunctionWithInt.Clear();
    }
    #endregion

    #endregion
}
