// Stand-in for the Atlas server: the server library's extension methods for sequences.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas
{
    public static class ATEnumerableExtensions
    {
        /// <summary>Runs the action for each item, in order.</summary>
        public static void ForEach<T>(this IEnumerable<T> a_items, Action<T> a_action)
        {
            if (a_items == null)
            {
                return;
            }

            foreach (T item in a_items)
            {
                a_action(item);
            }
        }
    }
}
