/*
 * Reflection helpers that check for a method by name and call a method by name on a type.
 */
using System;
using System.Reflection;

namespace ZenreLin.Utils
{
    public static class ReflectionUtils
    {
        public static bool DalHasMethod(this Type type, string functionName)
        {
            // flags covers public, non-public, static and instance methods. DalCall uses GetMethod
            // with only a name, which finds public methods only.
            return type.GetMethod(functionName, flags) != null;
        }

        public static T DalCall<T>(this Type type, object o, string functionName, object[] parameters)
        {
            return (T)type.GetMethod(functionName).Invoke(o, parameters);
        }

        public static void DalCall(this Type type, object o, string functionName, object[] parameters)
        {
            type.GetMethod(functionName).Invoke(o, parameters);
        }

        private const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
    }
}
