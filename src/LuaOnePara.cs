/*
 * Carries the Lua API type, script path and string arguments as plain public fields.
 */
using System.Collections.Generic;

/// <summary>
/// Command_LuaOne的参数：调用的lua接口类型、lua路径和字符串参数
/// </summary>
public class LuaOnePara
{
    public xLuaCustomExport.LuaOneAPI_Type type;
    public int paraCount;
    public string luaPath;
    public List<string> strPara;
}
