/*
 * Passes the GameObject of the UIPopupList userdata to XLuaAgent.LuaPopupList, not the component
 * itself.
 */
using UnityEngine;

public class Command_PopupList : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaPopupList(((UIPopupList)userdata).gameObject);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
