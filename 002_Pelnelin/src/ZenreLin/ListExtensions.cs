using System.Collections.Generic;


namespace ZenreLin
{
    public static class ListExtensions
    {
        /// <summary>
        /// An empty list gives index -1 and throws ArgumentOutOfRangeException.
        /// </summary>
        public static T DalLast<T>(this IList<T> list)
        {
            return list[list.Count - 1];
        }
        
        /// <summary>
        /// idx counts back from the end: idx 0 is the last item; with 5 items, idx 1 reads index 3.
        /// </summary>
        public static T DalFromEnd<T>(this IList<T> list,int idx)
        {
            return list[(list.Count - 1) - idx];
        }
        
        public static void DalRemoveLast<T>(this IList<T> list)
        {
            
        }
        
        public static T DalGetClamped<T>(this IList<T> list,int idx)
        {
            return default(T);
        }

        public static List<T> DalCopy<T>(this IList<T> list)
        {
            return null;
        }
        
        /// <summary>
        /// Restricted to structs; the delegate returns the new value so it can be written back.
        /// </summary>
        public static void DalForeach<T>(this IList<T> list, ListAction<T> t) where T:struct
        {
            
        }

        /// <summary>
        /// Takes an item and returns its replacement.
        /// </summary>
        public delegate T ListAction<T>(T t);
    }
}
