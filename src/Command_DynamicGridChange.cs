/*
 * Casts userdata to DynamicGridParam for XLuaAgent.LuaDynamicGridChange; a payload of any other
 * type throws InvalidCastException.
 */
using UnityEngine;

public class Command_DynamicGridChange : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaDynamicGridChange((DynamicGridParam) userdata);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
