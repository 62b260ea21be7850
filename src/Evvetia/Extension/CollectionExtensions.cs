using System;
using System.Collections.Generic;
using System.Linq;

namespace Evvetia.Extension
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// True when both hold the same items the same number of times, in any order; two nulls are
        /// equal, a null and a collection are not.
        /// </summary>
        public static bool IsCollectionsEquals<T>(this IEnumerable<T> first, IEnumerable<T> second)
        {
            if (first == null || second == null)
                return first == null && second == null;
            var counts = new Dictionary<T, int>();
            var nulls = 0;
            foreach (var item in first)
            {
                if (item == null) { nulls++; continue; }
                counts.TryGetValue(item, out var n);
                counts[item] = n + 1;
            }
            foreach (var item in second)
            {
                if (item == null) { nulls--; continue; }
                if (!counts.TryGetValue(item, out var n) || n == 0)
                    return false;
                counts[item] = n - 1;
            }
            return nulls == 0 && counts.Values.All(n => n == 0);
        }

        /// <summary>
        /// Runs action for each item, at once.
        /// </summary>
        public static void Do<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }

        /// <summary>
        /// evaluator(o), or failureValue when o is null.
        /// </summary>
        public static TResult Return<TInput, TResult>(this TInput o, Func<TInput, TResult> evaluator, TResult failureValue)
            where TInput : class
        {
            return o == null ? failureValue : evaluator(o);
        }
    }
}
