/*
 * Ignores the message and its userdata and calls RoReactorEngine's TerminateGameLogic, unlike the
 * other commands, which call into Lua.
 */
using UnityEngine;

public class Command_Quit : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        RoReactorEngine.Instance().TerminateGameLogic();
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
