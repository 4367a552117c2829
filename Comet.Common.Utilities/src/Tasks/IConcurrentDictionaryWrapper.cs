/*
 * Exposes four dictionary operations whose signatures match ConcurrentDictionary's.
 */
namespace Comet.Common.Utilities.Tasks;

using System;
using System.Collections.Generic;

public interface IConcurrentDictionaryWrapper<TKey, TValue>
{
    TValue AddOrUpdate(TKey key, Func<TKey, TValue> addValueFactory, Func<TKey, TValue, TValue> updateValueFactory);
    bool TryGetValue(TKey key, out TValue value);
    /// <summary>
    /// In ConcurrentDictionary this replaces the value only if the key's current value equals
    /// comparisonValue.
    /// </summary>
    bool TryUpdate(TKey key, TValue newValue, TValue comparisonValue);
    bool TryRemove(KeyValuePair<TKey, TValue> item);
}
