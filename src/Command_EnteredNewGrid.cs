/*
 * Casts userdata to EnteredNewGridInfo and forwards it to XLuaAgent.LuaEnteredNewGrid; other
 * payload types throw InvalidCastException.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Command_EnteredNewGrid : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaEnteredNewGrid((EnteredNewGridInfo)userdata);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
