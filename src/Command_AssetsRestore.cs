/*
 * Casts userdata to AssetsRestore for XLuaAgent.LuaAssetsRestore; the message itself is not read,
 * and FixedUpdate does nothing.
 */
using UnityEngine;

public class Command_AssetsRestore : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaAssetsRestore((AssetsRestore)userdata);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
