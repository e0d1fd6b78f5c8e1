/*
 * Passes a string userdata to XLuaAgent.LuaUIPlay; a non-string throws InvalidCastException.
 */
using UnityEngine;

public class Command_UIPlay : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaUIPlay((string)userdata);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
