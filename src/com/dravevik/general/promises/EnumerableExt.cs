using System;
using System.Collections.Generic;

namespace com.dravevik.general.promises
{
    /// <summary>
    /// Small helpers for sequences.
    /// </summary>
    public static class EnumerableExt
    {
        /// <summary>
        /// Runs the action on each item in order.
        /// </summary>
        public static void Each<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
            {
                action(item);
            }
        }
    }
}
