using System.Linq;
using System.Collections.Generic;

namespace Comet.Common.Utilities.Collections
{
    public static class EnumerableUtils
    {
        /// <summary>
        /// Turn input into an enumerable.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="items"></param>
        /// <returns></returns>
        public static IEnumerable<T> ToEnumerable<T>(params T[] items) => items;

        public static IReadOnlyCollection<T> ToReadOnlyCollection<T>(params T[] items) => items;

        // Bug in Enumerable.Except: https://stackoverflow.com/a/25065364
        public static IEnumerable<TSource> ExceptOne<TSource> (this IEnumerable<TSource> first, TSource second)
        {
            // Wraps the single item in an array so the LINQ set operation can take it. Except is a
            // set operation, so duplicates in first are also collapsed in the result, and it uses
            // the default equality comparer.
            return first.Except(ToEnumerable(second));
        }
    }
}
