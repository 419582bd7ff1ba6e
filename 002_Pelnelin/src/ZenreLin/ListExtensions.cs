/*
 * Index helpers for IList that count from the end or clamp into range, plus copying and in-place
 * rewriting of value-type items.
 */
using System.Collections.Generic;


namespace ZenreLin
{
    public static class ListExtensions
    {
        public static T DalLast<T>(this IList<T> list)
        {
            return list[list.Count - 1];
        }
        
        public static T DalFromEnd<T>(this IList<T> list,int idx)
        {
            // idx counts back from the last item: with 5 items, idx 0 reads index 4 and idx 1
            // reads index 3.
            return list[(list.Count - 1) - idx];
        }
        
        public static void DalRemoveLast<T>(this IList<T> list)
        {
            list.RemoveAt(list.Count - 1);
        }
        
        /// <summary>
        /// An index below 0 reads the first item and one past the end reads the last.
        /// </summary>
        public static T DalGetClamped<T>(this IList<T> list,int idx)
        {
            return list[idx < 0 ? 0 : idx >= list.Count ? list.Count - 1 : idx];
        }

        public static List<T> DalCopy<T>(this IList<T> list)
        {
            return new List<T>(list);
        }
        
        public static void DalForeach<T>(this IList<T> list, ListAction<T> t) where T:struct
        {
            // The items are value types read as copies, so the delegate returns the new value and
            // it is written back into the list.
            for (var i = 0; i < list.Count; i++)
                list[i] = t(list[i]);
        }

        public delegate T ListAction<T>(T t);
    }
}
