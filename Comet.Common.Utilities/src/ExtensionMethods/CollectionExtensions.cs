using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Extensions;
using Comet.Common.Utilities.Collections;
using NullableReferenceTypesSupport;

namespace Comet.Common.Utilities.ExtensionMethods
{
    /// <summary>
    /// List helpers: last element, index search, binary search, keyed collection creation and
    /// single-item sequences.
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// Gets the last element.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static T Last<T>(this List<T> source)
        {
            // The cast is needed to pick the IList overload and avoid recursing into this one.
            return Last((IList<T>)source);
        }

        /// <summary>
        /// Gets the last element.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static T Last<T>(this IList<T> source)
        {
            Check.IsNotNull(source, nameof(source));
            // An empty list is rejected here instead of failing with an index exception on the
            // next line.
            Check.IsPositive(source.Count, nameof(source.Count));
            return source[source.Count - 1];
        }

        /// <summary>
        /// Gets the last element.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static T Last<T>(this T[] source)
        {
            Check.IsNotNull(source, nameof(source));
            Check.IsPositive(source.Length, nameof(source.Length));
            return source[source.Length - 1];
        }

        /// <summary>
        /// Gets the last element.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static T Last<T>(this IReadOnlyList<T> source)
        {
            Check.IsNotNull(source, nameof(source));
            Check.IsPositive(source.Count, nameof(source.Count));
            return source[source.Count - 1];
        }

        /// <summary>
        /// Searches the collection for the first element for which the predicate holds.
        /// The search begins at index 0.
        /// </summary>
        /// <typeparam name="T">The type of elements in the collection.</typeparam>
        /// <param name="source">The source collection.</param>
        /// <param name="match">The condition an element needs to satisfy.</param>
        /// <returns>The 0-based index for the first element that satisfies the condition.</returns>
        public static int FindIndex<T>(this IList<T> source, Predicate<T> match)
        {
            return source.FindIndex(0, match);
        }

        /// <summary>
        /// Searches the collection for the first element for which the predicate holds.
        /// Starts looking at the element with the specified index.
        /// </summary>
        /// <typeparam name="T">The type of elements in the collection.</typeparam>
        /// <param name="source">The source collection.</param>
        /// <param name="startIndex">The index to start the search from.</param>
        /// <param name="match">The condition an element needs to satisfy.</param>
        /// <returns>The 0-based index for the first element that satisfies the condition.</returns>
        /// <remarks>
        /// <para>
        /// Often a regular <code>foreach</code> loop is more succinct than using this method
        /// as the index is readily available.
        /// </para>
        /// </remarks>
        public static int FindIndex<T>(this IList<T> source, int startIndex, Predicate<T> match)
        {
            Check.IsNotNull(source, nameof(source));
            Check.IsNotNull(match, nameof(match));

            // A startIndex at or past Count returns -1 without checking anything. A negative
            // startIndex fails when indexing.
            for (int i = startIndex; i < source.Count; i++)
            {
                if (match(source[i]))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Searches the list for a given element using a binary search
        /// algorithm.
        /// </summary>
        /// <typeparam name="T">The type of items in the collection.</typeparam>
        /// <param name="list">The collection to search.</param>
        /// <param name="item">The item to search.</param>
        /// <returns>The zero-based index of <paramref name="item"/> in the sorted <paramref name="list"/>,
        /// if <paramref name="item"/> is found; otherwise, a negative number that is the bitwise
        /// complement of the index of the next element that is larger than <paramref name="item"/> or,
        /// if there is no larger element, the bitwise complement of <c>list.Count</c>.</returns>
        /// <remarks>
        /// <para><paramref name="list"/> must be sorted using the <see cref="Comparer{T}.Default"/> comparer, otherwise
        /// the result is incorrect.</para>
        /// <para>If <paramref name="list"/> contains more than one element with the specified value, there is no
        /// guarantee which one this method will return any particular one of them.</para>
        /// <para>The name of the method comes from the fact that this method really looks
        /// for an insertion position for <paramref name="item"/>. As a consequence you'll
        /// have to invert the result for negative values using the bitwise complement operator <c>~</c>
        /// to get the actual insertion position and use the
        /// <paramref name="item"/> value for no match to ensure proper insertion. This will
        /// also ensure that every negative number still means "not found".</para>
        /// </remarks>
        public static int BinarySearch<T>(this IList<T> list, T item)
        {
            return BinarySearch(list, 0, list.Count, item, Comparer<T>.Default);
        }

        /// <summary>
        /// Searches a section of the list for a given element using a binary search
        /// algorithm.
        /// </summary>
        /// <typeparam name="T">The type of items in the collection.</typeparam>
        /// <param name="list">The collection to search.</param>
        /// <param name="index">The index at which to start searching.</param>
        /// <param name="length">The amount of elements to consider.</param>
        /// <param name="value">The item to search.</param>
        /// <param name="comparer">The comparer to use for ordering the elements in the collection.</param>
        /// <returns>The zero-based index of <paramref name="value"/> in the sorted <paramref name="list"/>,
        /// if <paramref name="value"/> is found; otherwise, a negative number that is the bitwise
        /// complement of the index of the next element that is larger than <paramref name="value"/> or,
        /// if there is no larger element, the bitwise complement of <c>list.Count</c>.</returns>
        /// <remarks>
        /// <para><paramref name="list"/> must be sorted using the <paramref name="comparer"/>
        /// comparer, otherwise the result is incorrect.</para>
        /// <para>If <paramref name="list"/> contains more than one element with the specified value, there is no
        /// guarantee which one this method will return any particular one of them.</para>
        /// <para>The name of the method comes from the fact that this method really looks
        /// for an insertion position for <paramref name="value"/>. As a consequence you'll
        /// have to invert the result for negative values using the bitwise complement operator <c>~</c>
        /// to get the actual insertion position and use the
        /// <paramref name="value"/> value for no match to ensure proper insertion. This will
        /// also ensure that every negative number still means "not found".</para>
        /// </remarks>
        public static int BinarySearch<T>(this IList<T> list, int index, int length, T value, IComparer<T> comparer)
        {
            Check.IsNotNull(list, nameof(list));
            Check.IsPositiveOrZero(index, nameof(index));
            Check.IsPositiveOrZero(length, nameof(length));
            // The range [index, index+length) must lie inside the list. For Count 10 and index 4,
            // length can be at most 6.
            if (list.Count - index < length)
            {
                throw new ArgumentOutOfRangeException("list.Count - index must be greater than or equal to length");
            }

            var l = index;
            // r is inclusive, so length 0 gives r < l and returns ~index straight away.
            var r = index + length - 1;
            while (l <= r)
            {
                // This midpoint form avoids the int overflow that (l + r) / 2 could hit on very
                // large ranges.
                var m = l + ((r - l) >> 1);
                var c = comparer.Compare(list[m], value);
                if (c == 0)
                {
                    return m;
                }
                else
                {
                    if (c < 0)
                    {
                        l = m + 1;
                    }
                    else
                    {
                        r = m - 1;
                    }
                }
            }

            // When nothing matches, l is the insertion point. Searching 5 in [1,3,7] gives l = 2,
            // so ~2 = -3 is returned.
            return ~l;
        }

        /// <summary>
        /// Creates a <see cref="KeyedCollectionEx{TKey, TElement}"/> from an <see cref="IEnumerable{TElement}"/>.
        /// </summary>
        /// <typeparam name="TKey">The type of the key returned by keyDelegate</typeparam>
        /// <typeparam name="TElement">The type of the elements in source sequence and of the
        /// collection returned.</typeparam>
        /// <param name="source">The source sequence.</param>
        /// <param name="keyDelegate">The key delegate.</param>
        /// <param name="comparer">The comparer for keys.</param>
        /// <returns></returns>
        public static KeyedCollectionEx<TKey, TElement> ToKeyedCollection<TKey, TElement>(
            this IEnumerable<TElement> source,
            Func<TElement, TKey> keyDelegate,
            IEqualityComparer<TKey>? comparer) where TKey : class
        {
            Check.IsNotNull(source, nameof(source));
            Check.IsNotNull(keyDelegate, nameof(keyDelegate));

            // Duplicate keys are handled by KeyedCollectionEx.Add. A null comparer is passed
            // through as given.
            var result = new KeyedCollectionEx<TKey, TElement>(keyDelegate, comparer);
            foreach (var item in source)
            {
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Wraps a single item, including null, in a one-element lazy sequence.
        /// </summary>
        public static IEnumerable<T> Yield<T>(this T item)
        {
            yield return item;
        }
    }
}
