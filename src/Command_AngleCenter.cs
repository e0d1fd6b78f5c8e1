/*
 * Hands the message's userdata to XLuaAgent.LuaAngleCenter as a UICenterAngleParam; userdata of
 * another type throws InvalidCastException.
 */
using UnityEngine;

public class Command_AngleCenter : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaAngleCenter((UICenterAngleParam)userdata);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
