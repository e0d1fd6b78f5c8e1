/*
 * Casts userdata to UIDragScrollView and calls XLuaAgent.LuaScrollView; Command_CenterOn takes the
 * same type for LuaCenterOn.
 */
using UnityEngine;

public class Command_ScrollView : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaScrollView((UIDragScrollView)userdata);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
