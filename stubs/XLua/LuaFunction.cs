// Stand-in for XLua's LuaFunction (XLua is not served by any registry). The game's code only
// passes it around (UICallbackArgs.handler, AppFacade's net handlers), so it has no members.
namespace LuaInterface
{
    public class LuaFunction
    {
    }
}
