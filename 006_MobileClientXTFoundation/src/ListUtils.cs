/*
 * Adds a ForEach extension that runs the action once for each element of any sequence, in
 * enumeration order.
 */
using System;
using System.Collections.Generic;

namespace MobileClientXT.Foundation
{
    public static class ListUtils
    {
        public static void ForEach<T> (this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action (item);
            }
        }
    }
}
