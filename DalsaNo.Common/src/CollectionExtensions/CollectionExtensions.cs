/*
 * Runs an action on each item of any sequence, in order; an exception from the action stops the
 * loop.
 */
using System;
using System.Collections.Generic;

namespace DalsaNo.CollectionExtensions
{
    public static class CollectionExtensions
    {
        public static void ForEachExt<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
                action(item);
        }
    }
}
