/*
 * Runs a Lua call described by a LuaOnePara payload: only the EventManager_exe_event type is
 * handled, and it passes luaPath and a string list to XLuaAgent.LuaOne.
 */
using UnityEngine;
using System.Collections.Generic;

public class Command_LuaOne : CommandBase
{
    #region Overload Functions
    /// <summary>
    /// 响应激活函数
    /// </summary>
    public override void Execute(IMessage message, object userdata = null)
    {
        LuaOnePara _LuaOnePara = (LuaOnePara)userdata;

        switch(_LuaOnePara.type)
        {
            case xLuaCustomExport.LuaOneAPI_Type.EventManager_exe_event:
                // A paraCount of 0 sends a new empty list and ignores strPara; 1 sends strPara as
                // it is, whatever its length; any other count, like any other type, does nothing.
                switch(_LuaOnePara.paraCount)
                {
                    case 0:
                        List<string> _strPara0 = new List<string>();

                        XLuaAgent.Instance().LuaOne<string, List<string>>(_LuaOnePara.luaPath, _strPara0);
                        break;
                    case 1:
                        List<string> _strPara1 = _LuaOnePara.strPara;

                        XLuaAgent.Instance().LuaOne<string, List<string>>(_LuaOnePara.luaPath, _strPara1);
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
    }

    public override void FixedUpdate()
    {

    }
    #endregion Overload Functions
}
