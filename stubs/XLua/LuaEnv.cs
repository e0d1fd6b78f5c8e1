// Stand-in for XLua's LuaEnv (XLua is not served by any registry): a Lua state run by NLua.
// As XLua's own loader does, require finds a module through Resources.Load: require 'Lua/Main'
// loads Lua/Main.lua from the resources folder (Assets/Resources under the working directory).
using System;
using LuaInterface;
using UnityEngine;

namespace XLua
{
    public class LuaEnv
    {
        private readonly NLua.Lua lua = new NLua.Lua();

        public LuaEnv()
        {
            Func<string, string> fromResources = name =>
            {
                TextAsset file = Resources.Load<TextAsset>(name.Replace('.', '/'));
                return file == null ? null : file.text;
            };
            NLua.LuaFunction addLoader = (NLua.LuaFunction)lua.DoString(
                "return function(find) table.insert(package.searchers, 2, function(name) " +
                "local text = find(name) " +
                "if text == nil then return '\\n\\tno resource \\'' .. name .. '\\'' end " +
                "return load(text, '@' .. name) end) end")[0];
            addLoader.Call(fromResources);
            Global = new LuaTable((NLua.LuaTable)lua.DoString("return _G")[0]);
        }

        public LuaTable Global { get; private set; }

        public object[] DoString(string chunk)
        {
            return lua.DoString(chunk);
        }
    }
}
