/*
 * Forwards userdata as GridItemInfo to XLuaAgent.LuaGridItem; neither the message itself nor
 * FixedUpdate plays any part.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Command_GridItem : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaGridItem((GridItemInfo) userdata);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
