/*
 * Forwards userdata, cast to ConfirmMenuSelectedInfo, to XLuaAgent.LuaConfirmMenuSelected; a
 * payload of another type throws InvalidCastException.
 */
using UnityEngine;

public class Command_ConfirmMenuSelected : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaConfirmMenuSelected((ConfirmMenuSelectedInfo)userdata);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
