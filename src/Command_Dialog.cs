/*
 * Casts userdata to MessageBoxRet and hands it to XLuaAgent.LuaDialog; FixedUpdate has nothing to
 * do.
 */
using UnityEngine;

public class Command_Dialog : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaDialog((MessageBoxRet)userdata);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
