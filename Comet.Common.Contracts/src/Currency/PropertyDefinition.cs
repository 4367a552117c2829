/*
 * Describes one property by id, display name, value type and visibility, with an optional format
 * string. The display type starts equal to the value type but can be changed afterwards to show
 * the value differently.
 */
using Autodesk.Extensions;
using System;

namespace Comet.Common.Contracts.Currency
{
    /// <summary>
    /// Describes a property name, how to display it, and other details.
    /// </summary>
    public class PropertyDefinition
    {
        /// <summary>
        /// Constructor with mandatory parameters
        /// </summary>
        public PropertyDefinition(string id, string displayName, PropertyDataType valueDataType, bool isVisible = true)
        {
            Check.IsNotNullOrWhitespace(id, "id");
            Check.IsNotNullOrWhitespace(displayName, "displayName");

            Id = id;
            DisplayName = displayName;
            ValueDataType = valueDataType;
            DisplayDataType = ValueDataType;
            IsVisible = isVisible;
        }

        public string Id { get; }
        public string DisplayName { get; }
        public string FormatString { get; set; }
        public PropertyDataType ValueDataType { get; }
        public PropertyDataType DisplayDataType { get; set; }
        public bool IsVisible { get; }

        public override bool Equals(object obj)
        {
            if (!(obj is PropertyDefinition other))
            {
                return false;
            }
            // Equality uses only Id, ignoring case, so definitions with ids System.Size and
            // SYSTEM.SIZE are equal even if names or types differ.
            return string.Equals(Id, other.Id, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            // Hashes Id with the same case-insensitive comparer, so equal definitions share a hash
            // as dictionaries and hash sets require.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Id);
        }
    }
}
