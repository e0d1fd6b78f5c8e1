/*
 * Forwards userdata as a UIDragView to XLuaAgent.LuaDragView; the message argument itself goes
 * unread.
 */
using UnityEngine;

public class Command_DragView : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaDragView((UIDragView)userdata);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
