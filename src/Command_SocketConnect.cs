/*
 * Reads a Vector2 payload as a server address: x becomes the host string and y the port; a null
 * payload throws when unboxed.
 */
using UnityEngine;

public class Command_SocketConnect : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数(当消息中携带Vector2型参数时的响应函数)
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        Vector2 _pos = (Vector2)userdata;

        string host = _pos.x.ToString();
        // The cast truncates toward zero, so a y of 8080.9 gives port 8080.
        int port = (int)_pos.y;

        XLuaAgent.Instance().LuaConnectToServer(host, port);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
