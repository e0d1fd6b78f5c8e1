/*
 * Sends the UICallbackArgs userdata to XLuaAgent.LuaClickButton, the same call Command_ClickButton
 * makes; a null payload reaches Lua as null.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using LuaInterface;

public class Command_Button : CommandBase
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
