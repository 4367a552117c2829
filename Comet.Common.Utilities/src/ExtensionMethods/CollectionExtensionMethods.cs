using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Extensions;
using NullableReferenceTypesSupport;

namespace Comet.Common.Utilities.ExtensionMethods
{
    /// <summary>
    /// Dictionary helpers that create inner containers on demand, plus null filtering.
    /// </summary>
    public static class CollectionExtensionMethods
    {
        /// <summary>
        /// Adds a subkey / value pair to the Dictionary of Dictionaries using the specified key.
        /// </summary>
        public static void Add<TKey, TSubkey, TValue>(
            this Dictionary<TKey, Dictionary<TSubkey, TValue>> dictionary,
            TKey key, TSubkey subkey, TValue value)
        {
            if (dictionary == null)
            {
                throw new ArgumentNullException(nameof(dictionary));
            }

            // The inner dictionary is created on first use of a key. An existing subkey is
            // overwritten, not rejected.
            if (!dictionary.TryGetValue(key, out Dictionary<TSubkey, TValue> subDictionary))
            {
                subDictionary = new Dictionary<TSubkey, TValue>();
                dictionary[key] = subDictionary;
            }

            subDictionary[subkey] = value;
        }

        public static void Add<TKey, TValue>(this IDictionary<TKey, List<TValue>> dictionary, TKey key, TValue value)
        {
            if (dictionary == null)
            {
                throw new ArgumentNullException(nameof(dictionary));
            }

            // The list is created on first use of a key. Duplicate values are appended.
            if (!dictionary.TryGetValue(key, out List<TValue> list))
            {
                list = new List<TValue>();
                dictionary[key] = list;
            }

            list.Add(value);
        }

        /// <summary>
        /// Adds key/value pair in specified dictionary if the key does not exist already.
        /// </summary>
        public static bool TryAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            Check.IsNotNull(dictionary, nameof(dictionary));

            // An existing key, even one holding a default value, returns false and leaves the
            // stored value untouched.
            if (dictionary.ContainsKey(key))
            {
                return false;
            }

            dictionary.Add(key, value);
            return true;
        }

        /// <summary>
        /// Removes the keyed entry from the dictionary.
        /// </summary>
        /// <returns>The value from the removed key/value pair, if matching key was found; otherwise, the default value for the type of the value parameter.</returns>
        public static TValue TryRemove<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key)
        {
            Check.IsNotNull(dictionary, nameof(dictionary));

            // A missing key and a key whose stored value is default return the same result.
            // Callers cannot tell them apart.
            if (dictionary.TryGetValue(key, out TValue value))
            {
                dictionary.Remove(key);
                return value;
            }
            else
            {
                #pragma warning disable CS8603 // Possible null reference return.
                return default;
                #pragma warning restore CS8603 // Possible null reference return.
            }
        }

        /// <summary>
        /// Gets the value for the specified key, or the specified default value if the key is missing.
        /// </summary>
        public static TValue GetValue<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValueIfMissing)
        {
            if (dictionary == null)
            {
                throw new ArgumentNullException(nameof(dictionary));
            }

            // A single TryGetValue read, with no separate check, so a concurrent removal cannot
            // fall between a check and the read.
            if (!dictionary.TryGetValue(key, out TValue value))
            {
                return defaultValueIfMissing;
            }

            return value;
        }

        /// <summary>
        /// Removes all null items.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T> source)
        {
            Check.IsNotNull(source, nameof(source));

            // The null check is eager, but the filtering is deferred until enumeration.
            return source.Where(item => item != null)!;
        }

        /// <summary>
        /// Removes all null items.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T?> source) where T : struct
        {
            // Nullable struct overload: it unwraps the values, so the result is plain T.
            return source.Where(item => item.HasValue).Select(item => item!.Value);
        }
    }
}
