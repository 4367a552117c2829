/*
 * Exposes the four ConcurrentDictionary operations the per-key lock needs behind an interface,
 * each forwarding unchanged.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System;

namespace Comet.Common.Utilities.Tasks
{
    public class ConcurrentDictionaryWrapper<TKey, TValue> : IConcurrentDictionaryWrapper<TKey, TValue>
    {
        private readonly ConcurrentDictionary<TKey, TValue> _dictionary = new ConcurrentDictionary<TKey, TValue>();

        public TValue AddOrUpdate(TKey key, Func<TKey, TValue> addValueFactory, Func<TKey, TValue, TValue> updateValueFactory)
        {
            // Under contention the factories may run more than once, though only one result is
            // stored.
            return _dictionary.AddOrUpdate(key, addValueFactory, updateValueFactory);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _dictionary.TryGetValue(key, out value);
        }

        public bool TryUpdate(TKey key, TValue newValue, TValue comparisonValue)
        {
            return _dictionary.TryUpdate(key, newValue, comparisonValue);
        }

        public bool TryRemove(KeyValuePair<TKey, TValue> item)
        {
            // Removes the entry only when both key and value match the given pair, which makes
            // this a conditional remove.
            return ((ICollection<KeyValuePair<TKey, TValue>>)_dictionary).Remove(item);
        }
    }
}
