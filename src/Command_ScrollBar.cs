/*
 * Forwards the UIScrollBarArgs userdata, with its id, sender and value, to XLuaAgent.LuaScrollBar.
 */
using UnityEngine;

public class Command_ScrollBar : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaScrollBar((UIScrollBarArgs)userdata);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
