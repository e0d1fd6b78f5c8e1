/*
 * Maps each network message type to a list of Lua functions; addHandler creates the list on first
 * use and appends to it, and removeHandler takes a function out.
 */
using System.Collections.Generic;
using LuaInterface;

/// <summary>
/// 网络消息类型与lua处理函数的对应表
/// </summary>
public class NetController
{
    #region Public Functions
    public void addHandler(NetMsgType type, LuaFunction handler)
    {
        if (!handlers.ContainsKey(type))
        {
            handlers.Add(type, new List<LuaFunction>());
        }
        // Duplicates are kept, so adding one function twice registers it twice.
        handlers[type].Add(handler);
    }

    public void removeHandler(NetMsgType type, LuaFunction handler)
    {
        if (handlers.ContainsKey(type))
        {
            // List.Remove drops only the first match; an unregistered type is ignored.
            handlers[type].Remove(handler);
        }
    }
    #endregion Public Functions

    #region Private Variables
    private Dictionary<NetMsgType, List<LuaFunction>> handlers = new Dictionary<NetMsgType, List<LuaFunction>>();
    #endregion Private Variables
}
