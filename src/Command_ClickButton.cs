/*
 * Passes the UICallbackArgs userdata to XLuaAgent.LuaClickButton; the first call to
 * XLuaAgent.Instance starts the Lua environment.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Command_ClickButton : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaClickButton((UICallbackArgs)userdata);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
