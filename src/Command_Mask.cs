/*
 * Sends only the maskType of the MaskPara userdata to XLuaAgent.LuaMask.
 */
using UnityEngine;

public class Command_Mask : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        XLuaAgent.Instance().LuaMask(((MaskPara)userdata).maskType);
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
