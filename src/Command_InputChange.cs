/*
 * Casts userdata to UIInputArgs for XLuaAgent.LuaInputChange; any other payload throws
 * InvalidCastException.
 */
using UnityEngine;

public class Command_InputChange : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaInputChange((UIInputArgs)userdata);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
