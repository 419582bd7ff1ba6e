using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Assertions;

namespace Pelnelin.Ecs
{
    public partial class ComponentPoolProvider
    {
        readonly Dictionary<Type, IComponentPool> pools = new Dictionary<Type, IComponentPool>();

        /// <summary>Creates a pool of the given pool type (MemoryPool of a component type) and keeps it by component type.</summary>
        public object GetObjectPool(Type poolType)
        {
            var pool = (IComponentPool)Activator.CreateInstance(poolType);
            pools[poolType.GetGenericArguments()[0]] = pool;
            return pool;
        }

        public static bool IsComponentPublicStruct(Type type) => type.IsValueType && !type.IsPrimitive && !type.IsEnum && (type.IsPublic || type.IsNestedPublic);

        public IComponentPool CreatePool(Type componentType)
        {
            // Checked before MakeGenericType so a wrong type fails with a clear ArgumentException.
            if (!IsComponentPublicStruct(componentType))
            {
                throw new ArgumentException("Type parameter needs to be public struct!");
            }
            var pool = GetObjectPool(typeof(MemoryPool<>).MakeGenericType(componentType)) as IComponentPool;
            // A null here means the pool is not an IComponentPool; Unity assertions can be
            // stripped from builds.
            Assert.IsNotNull(pool);
            return pool;
        }

        /// <summary>Hands T's pool the reset that T declares as a static CustomReset, if it has one.</summary>
        public void AddCustomReset<T>() where T : struct, IComponent
        {
            var field = typeof(T).GetField("CustomReset", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
            if (field?.GetValue(null) is RefAction<T> reset && pools.TryGetValue(typeof(T), out var pool)) pool.SetCustomReset(reset);
        }
    }
}
