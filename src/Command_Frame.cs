/*
 * Passes the UICallbackArgs userdata to XLuaAgent.LuaClickFrame; only the Lua entry differs from
 * the two button commands.
 */
using UnityEngine;

public class Command_Frame : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaClickFrame((UICallbackArgs)userdata);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
