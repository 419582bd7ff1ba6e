using System;
using UnityEngine.Assertions;

namespace Pelnelin.Ecs
{
    public partial class ComponentPoolProvider
    {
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

        public void AddCustomReset<T>() where T : struct, IComponent
        {
        }
    }
}
