/*
 * Casts userdata to UIToggleParam and forwards it to XLuaAgent.LuaClickToggle; FixedUpdate is
 * empty.
 */
using UnityEngine;

public class Command_Toggle : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaClickToggle((UIToggleParam) userdata);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
