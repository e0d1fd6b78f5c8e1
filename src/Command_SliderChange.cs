/*
 * Sends the SliderParam userdata, with its sender and value, to XLuaAgent.LuaSliderChange; null
 * reaches Lua as null.
 */
using UnityEngine;

public class Command_SliderChange : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaSliderChange((SliderParam)userdata);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
