/*
 * Recycles List<T> instances. Get takes the most recently released list, or makes a new one with
 * the configured capacity. Release clears a list before returning it to the pool.
 */
using System.Collections.Generic;


namespace ZenreLin
{
    public class ListPool<T>
    {
        private readonly List<List<T>> pool;
        private readonly int listCapacity;

        public ListPool(int listCapacity = 16)
        {
            pool = new List<List<T>>();
            this.listCapacity = listCapacity;
        }
        
        /// <summary>A pooled list, or a new one when none is left.</summary>
        public List<T> Get()
        {
            if (pool.Count == 0)
                return new List<T>(listCapacity);
            var list = pool[pool.Count - 1];
            pool.RemoveAt(pool.Count - 1);
            return list;
        }
        
        public void Release(List<T> list)
        {
            list.Clear();
            pool.Add(list);
        }
        
        public void ReleaseWithoutClear(List<T> list)
        {
            // The list keeps its items, so a later Get can hand it out still filled.
            pool.Add(list);
        }
    }
}
