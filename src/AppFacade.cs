/*
 * Lets Lua code add or remove handlers for a network message type on the message controller held
 * by the LuaAgent singleton; ClearAll does nothing.
 */
using UnityEngine;
using LuaInterface;

public class AppFacade : ScriptableObject
{
    #region Public Functions
    public void ClearAll()
    {

    }

    public void AddNetMsg(NetMsgType type, LuaFunction handler)
    {
        LuaAgent.Instance().m_MsgController.netController.addHandler(type, handler);
    }

    public void RemoveNetMsg(NetMsgType type, LuaFunction handler)
    {
        LuaAgent.Instance().m_MsgController.netController.removeHandler(type, handler);
    }
	#endregion Public Functions

    #region Private Functions
    /// <summary>
    /// Forwards to the command controller, always passing null as the middle argument.
    /// </summary>
    private void SendCommand(int messageId, object userdata = null)
    {
        LuaAgent.Instance().m_MsgController.commandController.SendCommand(messageId, null, userdata);
    }
	#endregion
}
