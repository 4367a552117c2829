/*
 * Collects string key-value pairs in a dictionary with case-insensitive keys, where a later value
 * for a key replaces the earlier one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Comet.Common.Utilities.Interfaces
{
    /// <summary>Exception properties.</summary>
    public class ExceptionProperties
    {
        /// <summary>
        /// Keys such as Id and ID map to the same entry.
        /// </summary>
        private readonly Dictionary<string, string?> _properties = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>Adds a property.</summary>
        /// <param name="key">The key.</param>
        /// <param name="val">The value.</param>
        public void AddProperty(string key, string? val)
        {
            // Blank or whitespace keys are dropped without error.
            if (string.IsNullOrWhiteSpace(key))
            {
                return;
            }

            // Assigning the value avoids the exception Add throws on an existing key: adding Id=1
            // then ID=2 leaves one entry with value 2.
            if (_properties.ContainsKey(key))
            {
                _properties[key] = val;
            }
            else
            {
                _properties.Add(key, val);
            }
        }

        /// <summary>Adds multiple properties.</summary>
        /// <param name="props">The properties.</param>
        public void AddProperties(IDictionary<string, string?>? props)
        {
            // A null dictionary adds nothing.
            if (props is null)
            {
                return;
            }

            foreach (var prop in props)
            {
                AddProperty(prop.Key, prop.Value);
            }
        }

        /// <summary>Gets the properties.</summary>
        public IDictionary<string, string?> GetProperties => _properties;
    }
}
