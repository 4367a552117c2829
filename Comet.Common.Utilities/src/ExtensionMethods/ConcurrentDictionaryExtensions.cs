using System.Collections.Concurrent;
using System.Collections.Generic;
using NullableReferenceTypesSupport;

namespace Comet.Common.Utilities.ExtensionMethods
{
    /// <summary>
    /// Provides a set of static methods for Concurrent Dictionary.
    /// </summary>
    public static class ConcurrentDictionaryExtensions
    {
        /// <summary>
        /// Removes the specified key/value pair from a <see cref="ConcurrentDictionary{TKey,TValue}"/>
        /// only if the key is present with the expected value.
        /// </summary>
        /// <typeparam name="K">The type of the keys in the dictionary. </typeparam>
        /// <typeparam name="V">The type of the values in the dictionary. </typeparam>
        /// <param name="self">This instance of concurrent dictionary will try to remove the specified value on the same key</param>
        /// <param name="expectedValue">In the case one or more threads are trying to invoke TryRemove, only one will succeed in removing the pair and the others will fail. To ensure that the pair being removed is indeed the key/value pair that has been retrieved earlier, this overload can be used. Now for the same scenario, only one thread will succeed in removing the pair only if the expectedValue is the same as value.</param>
        /// <returns>A boolean value to check if remove operation is successful</returns>
        public static bool TryRemove<K, V>(this ConcurrentDictionary<K, V> self, KeyValuePair<K, V> expectedValue)
        {
            // The explicit ICollection Remove removes the pair only if the key is present and its
            // current value equals the expected one, as one atomic step.
            return ((ICollection<KeyValuePair<K, V>>)self).Remove(expectedValue);
        }
    }
}
