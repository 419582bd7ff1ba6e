using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelnelin.Ecs
{
    /// <summary>
    /// Numbers the component types. Every struct that is an IComponent or an IEvent in the loaded
    /// assemblies is registered when the module is first used, so the bit sets can be sized once.
    /// </summary>
    public class EcsModule
    {
        static EcsModule instance;
        public static EcsModule Instance => instance ??= new EcsModule();

        readonly Dictionary<Type, int> ids = new Dictionary<Type, int>();
        readonly List<Type> types = new List<Type>();

        EcsModule()
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] found;
                try { found = assembly.GetTypes(); }
                catch (global::System.Reflection.ReflectionTypeLoadException e) { found = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in found)
                    if (t.IsValueType && !t.IsGenericTypeDefinition && (typeof(IComponent).IsAssignableFrom(t) || typeof(IEvent).IsAssignableFrom(t)))
                        GetComponentId(t);
            }
        }

        public int RegisteredComponentTypesCount => types.Count;

        public int GetComponentId(Type type)
        {
            if (!ids.TryGetValue(type, out var id))
            {
                ids[type] = id = types.Count;
                types.Add(type);
            }
            return id;
        }

        public Type GetComponentType(int id) => types[id];
    }

    public interface IComponent { }

    public interface IEvent { }

    /// <summary>Marks a component that holds references to Unity objects.</summary>
    [AttributeUsage(AttributeTargets.Struct)]
    public sealed class UnityComponentAttribute : Attribute { }
}
