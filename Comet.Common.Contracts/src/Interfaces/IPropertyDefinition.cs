using System.Collections.Generic;
using Comet.Common.Contracts.Currency;

namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// Describes how one property is stored, shown and derived.
/// </summary>
public interface IPropertyDefinition
{
    string Id { get; }

    /// <summary>
    /// A string that indicates how to format the value. If empty, the value should
    /// be represented using its ToString().
    /// </summary>
    string FormatString { get; }

    /// <summary>
    /// The type of display data represented in the value of the property.
    /// </summary>
    PropertyDataType ValueDataType { get; }

    /// <summary>
    /// The type of data that can is displayed to the user (as opposed to a GUID).
    /// </summary>
    PropertyDataType DisplayDataType { get; }

    /// <summary>
    /// Hidden properties can still be listed in DerivedPropertyIds as inputs for visible ones.
    /// </summary>
    bool IsVisible { get; }

    /// <summary>
    /// If this is a derived value, derivedPropertyIds is the ids of the properties from which this one
    /// is derived. These will always be other values in this dictionary.
    /// </summary>
    IEnumerable<string> DerivedPropertyIds { get; }
}
