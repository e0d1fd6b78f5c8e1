/*
 * Passes a string userdata to XLuaAgent.LuaImagePlay; a null string passes through unchanged.
 */
using UnityEngine;

public class Command_ImagePlay : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaImagePlay((string)userdata);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
