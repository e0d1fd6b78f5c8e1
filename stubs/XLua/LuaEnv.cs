// Stand-in for XLua's LuaEnv (XLua is not served by any registry): a Lua state run by NLua.
// require finds modules in the resources folder (Assets/Resources under the working directory),
// as XLua's own loader finds them through Resources.Load: require 'Lua/Main' loads
// Assets/Resources/Lua/Main.lua.
using System.IO;
using LuaInterface;

namespace XLua
{
    public class LuaEnv
    {
        private readonly NLua.Lua lua = new NLua.Lua();

        public LuaEnv()
        {
            string resources = Path.Combine(Directory.GetCurrentDirectory(), "Assets", "Resources");
            NLua.LuaTable package = (NLua.LuaTable)lua["package"];
            package["path"] = Path.Combine(resources, "?.lua") + ";" + package["path"];
            Global = new LuaTable((NLua.LuaTable)lua.DoString("return _G")[0]);
        }

        public LuaTable Global { get; private set; }

        public object[] DoString(string chunk)
        {
            return lua.DoString(chunk);
        }
    }
}
