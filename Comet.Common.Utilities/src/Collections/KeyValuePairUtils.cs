/*
 * Builds string pairs from typed values, formatting with the invariant culture so the text does
 * not change with the current culture. Null inputs, where accepted, become empty strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Comet.Common.Utilities.Collections
{
    public static class KeyValuePairUtils
    {
        #region Methods


        public static KeyValuePair<string, string> CreateStringPair(string key, string value)
        {
            return new KeyValuePair<string, string>(key, value);
        }

        public static KeyValuePair<string, string> CreateStringPair(string key, IEnumerable<string> value)
        {
            // Null gives an empty value. Otherwise items are joined with a comma and CRLF, so
            // items a and b become a, a comma, a line break, then b. An empty sequence becomes an
            // empty value.
            return value == null
                ? new KeyValuePair<string, string>(key, string.Empty)
                : new KeyValuePair<string, string>(key, string.Join(",\r\n", value));
        }

        public static KeyValuePair<string, string> CreateStringPair(string key, Guid value)
        {
            // An empty format string means the default D form: 32 hex digits in hyphen-separated
            // groups.
            return new KeyValuePair<string, string>(key, value.ToString("", CultureInfo.InvariantCulture));
        }

        public static KeyValuePair<string, string> CreateStringPair(string key, int value)
        {
            return new KeyValuePair<string, string>(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static KeyValuePair<string, string> CreateStringPair(string key, double value)
        {
            // The invariant culture keeps a period as the decimal separator, so 1.5 is "1.5" even
            // where the current culture uses a comma.
            return new KeyValuePair<string, string>(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static KeyValuePair<string, string> CreateStringPair(string key, long value)
        {
            return new KeyValuePair<string, string>(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static KeyValuePair<string, string> CreateStringPair(string key, bool value)
        {
            return new KeyValuePair<string, string>(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static KeyValuePair<string, string> CreateStringPair(string key, bool? value)
        {
            // Null gives an empty value; true and false become "True" and "False".
            return new KeyValuePair<string, string>(key, value?.ToString(CultureInfo.InvariantCulture) ?? string.Empty);
        }

        public static KeyValuePair<string, string> CreateStringPair(string key, TimeSpan value)
        {
            // The empty format is the constant c form, so 90 minutes becomes "01:30:00".
            return new KeyValuePair<string, string>(key, value.ToString("", CultureInfo.InvariantCulture));
        }

        public static KeyValuePair<string, string> CreateStringPair(string key, DateTime value)
        {
            // The invariant culture gives month/day/year order with a 24-hour time.
            return new KeyValuePair<string, string>(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static KeyValuePair<string, string> CreateStringPair(string key, Version value)
        {
             return new KeyValuePair<string, string>(key, value?.ToString() ?? string.Empty);
        }

        /// <summary>
        /// Lets a pair be deconstructed, as in var (key, value) = pair or foreach (var (k, v) in
        /// dictionary).
        /// </summary>
        public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> kvp, out TKey key, out TValue value)
        {
            key = kvp.Key;
            value = kvp.Value;
        }


        #endregion Methods
    }
}
