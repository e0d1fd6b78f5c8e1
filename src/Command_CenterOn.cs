/*
 * Casts userdata to UIDragScrollView for XLuaAgent.LuaCenterOn; Command_ScrollView casts the same
 * type but calls LuaScrollView.
 */
using UnityEngine;

public class Command_CenterOn : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaCenterOn((UIDragScrollView)userdata);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
