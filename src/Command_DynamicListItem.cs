/*
 * Unlike Command_DynamicList, passes the whole UIDynamicListItemArgs userdata to
 * XLuaAgent.LuaDynamicListItem; FixedUpdate does nothing.
 */
using UnityEngine;

public class Command_DynamicListItem : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaDynamicListItem((UIDynamicListItemArgs)userdata);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
