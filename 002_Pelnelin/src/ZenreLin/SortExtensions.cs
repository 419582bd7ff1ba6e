/*
 * Sorting helpers for any IList or IEnumerable driven by a Comparison delegate. ComparisonComparer
 * adapts that delegate to both IComparer interfaces.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZenreLin
{
    public static class SortExtensions
    {
        public static void Sort<T>(
            this IList<T> list,
            Comparison<T> comparison)
        {
            // A List<T> sorts itself in place. Any other IList, such as an array, is copied,
            // sorted and written back through its indexer, so it must allow setting items.
            if (list is List<T> concrete)
            {
                concrete.Sort(comparison);
                return;
            }
            var sorted = new List<T>(list);
            sorted.Sort(comparison);
            for (var i = 0; i < sorted.Count; i++)
                list[i] = sorted[i];
        }
        
        public static void Sort<T>(
            this IList<T> list) where T:IComparable<T>
        {
            list.Sort((a, b) => a.CompareTo(b));
        }

        /// <summary>A sorted copy; items that compare equal keep their order.</summary>
        public static IEnumerable<T> OrderBy<T>(
            this IEnumerable<T> list,
            Comparison<T> comparison)
        {
            return System.Linq.Enumerable.OrderBy(list, item => item, new ComparisonComparer<T>(comparison));
        }
    }
    
    public class ComparisonComparer<T> : IComparer<T>, IComparer
    {
        private readonly Comparison<T> _comparison;

        public ComparisonComparer(Comparison<T> comparison)
        {
            _comparison = comparison;
        }

        public int Compare(T x, T y)     
        {
            return _comparison(x, y);
        }    
  
        public int Compare(object o1, object o2)    
        {
            // The non-generic path casts both objects to T, so an argument of another type throws.
            return _comparison((T)o1, (T)o2);
        }
    }
}
