using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NullableReferenceTypesSupport;
using JetBrains.Annotations;


namespace Comet.Common.Utilities.ExtensionMethods
{
    /// <summary>
    /// Dictionary lookups with safe fallbacks, plus sequence helpers.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Attempts to get the value for the given key from the dictionary.
        /// </summary>
        /// <typeparam name="TKey">The type of the key used by the dictionary.</typeparam>
        /// <typeparam name="TValue">The type of the value used by the dictionary.</typeparam>
        /// <param name="source">The source.</param>
        /// <param name="key">The key.</param>
        /// <returns>Either the stored value for the given key, or default(TValue) if no such key was present in the dictionary.</returns>
        [Pure]
        public static TValue? GetValueOrNull<TKey, TValue>([NotNull] this IReadOnlyDictionary<TKey, TValue> source, TKey? key) where TValue : class
        {
            // A null key returns null instead of letting TryGetValue throw.
            if (key == null)
            {
                return null;
            }

            source.TryGetValue(key, out TValue value);
            return value;
        }

        /// <summary>
        /// Attempts to get a list of values for the given key from the dictionary.
        /// </summary>
        /// <typeparam name="TKey">The type of the key used by the dictionary.</typeparam>
        /// <typeparam name="TValue">The type of the value used by the dictionary.</typeparam>
        /// <param name="source">The source.</param>
        /// <param name="key">The key.</param>
        /// <returns>Either the stored value for the given key, or an empty list if no such key was present in the dictionary.</returns>
        [Pure]
        public static List<TValue> GetListOrEmpty<TKey, TValue>([NotNull] this IReadOnlyDictionary<TKey, List<TValue>> source, TKey? key) where TValue : class
        {
            if (key == null)
            {
                return new List<TValue>();
            }

            source.TryGetValue(key, out List<TValue> value);
            // A new empty list is returned each time, so adding to it does not change the
            // dictionary.
            return value ?? new List<TValue>();
        }

        /// <summary>
        /// Checks if the enumerable contains duplicates by using the specified selector.
        /// </summary>
        /// <typeparam name="TSource">The type of the source enumerable. </typeparam>
        /// <typeparam name="TValue">The type of the value to compare. </typeparam>
        /// <param name="source">The source enumerable.</param>
        /// <param name="selector">A function to use to select the value to compare. </param>
        /// <returns>A boolean value indicating whether of not there are duplicates.</returns>
        [Pure]
        public static bool AnyDuplicates<TSource, TValue>(this IEnumerable<TSource> source, Func<TSource, TValue> selector)
        {
            // Grouping enumerates the whole source once. Items whose selected values are equal
            // under the default comparer count as duplicates.
            return source.GroupBy(selector).Any(g => g.Count() > 1);
        }

        /// <summary>
        /// Adds support for cancellation to an IEnumerable.
        /// </summary>
        /// <typeparam name="T">The item type of the enumerable.</typeparam>
        /// <param name="enumerable">The enumerable.</param>
        /// <param name="ct">The cancellation token.</param>
        /// <returns>An IEnumerable that supports cancellation.</returns>
        public static IEnumerable<T> WithCancellation<T>(this IEnumerable<T> enumerable, CancellationToken ct)
        {
            foreach (var item in enumerable)
            {
                // Cancellation is checked before each item is yielded, so a canceled token stops
                // enumeration even at the first item.
                ct.ThrowIfCancellationRequested();
                yield return item;
            }
        }

        /// <summary>
        /// Searches an object in enumerable and returns its index value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source">Collection to be searched.</param>
        /// <param name="value">Object to search into the collection.</param>
        /// <param name="comparer">[Optional]Comparer type to compare object in the collection.</param>
        /// <returns>Returns index of an object in enumerable.</returns>
        public static int IndexOf<T>(this IEnumerable<T> source, T value, IEqualityComparer<T>? comparer = null)
        {
            // The loop keeps a position counter so that any sequence can be searched, not only
            // indexed lists. It returns -1 when there is no match.
            comparer ??= EqualityComparer<T>.Default;

            int index = 0;
            foreach (var item in source)
            {
                if (comparer.Equals(item, value))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }
    }
}
