// Stand-in for XLua's LuaTable (XLua is not served by any registry): a Lua table held by NLua.
// Get<T> of a delegate type gives a delegate that calls the Lua function.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace LuaInterface
{
    public class LuaTable
    {
        private readonly NLua.LuaTable table;

        internal LuaTable(NLua.LuaTable table)
        {
            this.table = table;
        }

        public T Get<T>(string key)
        {
            return To<T>(table[key]);
        }

        public void Set<TKey, TValue>(TKey key, TValue value)
        {
            table[key] = value;
        }

        private static T To<T>(object value)
        {
            if (value == null)
            {
                return default(T);
            }
            if (typeof(T) == typeof(LuaTable) && value is NLua.LuaTable)
            {
                return (T)(object)new LuaTable((NLua.LuaTable)value);
            }
            if (typeof(Delegate).IsAssignableFrom(typeof(T)) && value is NLua.LuaFunction)
            {
                return (T)(object)ToDelegate(typeof(T), (NLua.LuaFunction)value);
            }
            if (value is T)
            {
                return (T)value;
            }
            return (T)Convert.ChangeType(value, typeof(T));
        }

        private static T FirstResult<T>(object[] results)
        {
            return To<T>(results != null && results.Length > 0 ? results[0] : null);
        }

        private static Delegate ToDelegate(Type type, NLua.LuaFunction function)
        {
            MethodInfo invoke = type.GetMethod("Invoke");
            ParameterExpression[] parameters = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            Expression args = Expression.NewArrayInit(typeof(object), parameters.Select(p => Expression.Convert(p, typeof(object))));
            Expression body = Expression.Call(Expression.Constant(function), typeof(NLua.LuaFunction).GetMethod("Call", new[] { typeof(object[]) }), args);
            if (invoke.ReturnType != typeof(void))
            {
                MethodInfo first = typeof(LuaTable).GetMethod("FirstResult", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(invoke.ReturnType);
                body = Expression.Call(first, body);
            }
            return Expression.Lambda(type, body, parameters).Compile();
        }
    }
}
