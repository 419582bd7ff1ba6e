using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZenreLin
{
    public static class SortExtensions
    {
        /// <summary>
        /// Lets a Comparison delegate sort any IList, not only List&lt;T&gt;.
        /// </summary>
        public static void Sort<T>(
            this IList<T> list,
            Comparison<T> comparison)
        {
            
        }
        
        public static void Sort<T>(
            this IList<T> list) where T:IComparable<T>
        {
            
        }

        public static IEnumerable<T> OrderBy<T>(
            this IEnumerable<T> list,
            Comparison<T> comparison)
        {
            return null;
        }
    }
    
    /// <summary>
    /// Wraps a Comparison so it can be passed to both the generic and the non-generic comparer
    /// APIs.
    /// </summary>
    public class ComparisonComparer<T> : IComparer<T>, IComparer
    {
        private readonly Comparison<T> _comparison;
        public int Compare(T x, T y)     
        {
            return 0;
        }    
  
        /// <summary>
        /// The non-generic overload, used by IComparer callers.
        /// </summary>
        public int Compare(object o1, object o2)    
        {
            return 0;
        }
    }
}
