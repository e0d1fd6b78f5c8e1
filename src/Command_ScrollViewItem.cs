/*
 * Passes userdata, cast to ScrollViewItemInfo, to XLuaAgent.LuaScrollViewItem; a payload of
 * another type throws InvalidCastException.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Command_ScrollViewItem : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaScrollViewItem((ScrollViewItemInfo) userdata);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
