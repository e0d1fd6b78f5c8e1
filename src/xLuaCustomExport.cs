/// <summary>
/// 导出给lua的接口类型
/// </summary>
public static class xLuaCustomExport
{
    public enum LuaOneAPI_Type
    {
        EventManager_exe_event,
    }
}
