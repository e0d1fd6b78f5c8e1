/*
 * Casts userdata to WrapContentInfo for XLuaAgent.LuaWrapContent; the message itself is not read.
 */
using UnityEngine;

public class Command_WrapContent : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaWrapContent((WrapContentInfo)userdata);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
