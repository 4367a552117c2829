using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Comet.Common.Utilities.Interfaces
{
    /// <summary>Variant of GenericProperties that does not pre-allocate an exact amount of entries.
    /// Properties are appended with <see cref="Add"/> instead of being set by index
    /// through <see cref="GenericProperties.Set"/>.
    /// </summary>
    public class ExpandableGenericProperties : GenericProperties
    {
        /// <summary>Initializes a new instance of the <see cref="ExpandableGenericProperties" /> class.</summary>
        public ExpandableGenericProperties() : base(false) { }

        /// <summary>Adds the given value at the end of the list.</summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <exception cref="InvalidOperationException">Maximum number of elements reached.</exception>
        public void Add(string key, string? value)
        {
            // The 20-entry cap still applies even though slots are not pre-filled.
            if (_props.Count >= CAPACITY)
            {
                throw new InvalidOperationException();
            }

            _props.Add(new Tuple<String, String?>(key, value));
        }

        /// <summary>Converts to list.</summary>
        public override List<Tuple<String, String?>?> ToList()
        {
            // Only added entries are copied, since ToListImpl's default of 20 would read past
            // them.
            return ToListImpl(_props.Count);
        }
    }
}
