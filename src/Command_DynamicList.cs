/*
 * Sends only the id of the UIDynamicListArgs userdata to XLuaAgent.LuaDynamicList, not the whole
 * object.
 */
using UnityEngine;

public class Command_DynamicList : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaDynamicList(((UIDynamicListArgs)userdata).id);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
