using System.Collections.Generic;


namespace ZenreLin
{
    /// <summary>
    /// Pools lists of T; listCapacity is fixed per pool.
    /// </summary>
    public class ListPool<T>
    {
        private readonly List<List<T>> pool;
        private readonly int listCapacity;
        
        public List<T> Get()
        {
            return null;
        }
        
        public void Release(List<T> list)
        {
            
        }
        
        /// <summary>
        /// The list goes back with its contents intact, unlike Release.
        /// </summary>
        public void ReleaseWithoutClear(List<T> list)
        {
            
        }
    }
}
