/*
 * Sequence search helper; the source is copied to an array once so it can be indexed by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MobileClientXT.Foundation.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// True if any of the sequences occurs in the source.
        /// </summary>
        public static bool SearchForSequence<T>(this IEnumerable<T> source, T[][] sequences)
        {
            var items = source.ToArray();
            var comparer = EqualityComparer<T>.Default;
            // Empty sequences never match, and one longer than the source gets no start positions;
            // for example, [1,2,3] with [2,3] matches at start 1.
            return sequences.Any(sequence => sequence.Length > 0 && Enumerable.Range(0, Math.Max(0, items.Length - sequence.Length + 1))
                .Any(start => !sequence.Where((item, i) => !comparer.Equals(items[start + i], item)).Any()));
        }
    }
}
