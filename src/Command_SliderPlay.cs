/*
 * Passes a string userdata to XLuaAgent.LuaSliderPlay, in the same form as the image and UI play
 * commands.
 */
using UnityEngine;

public class Command_SliderPlay : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaSliderPlay((string)userdata);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
