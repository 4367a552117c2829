/*
 * Describes the property definitions a drive offers, plus two string lists named as the default
 * API and Nse property definitions.
 */
using System.Collections.Generic;
using Comet.Common.Contracts.Currency;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IDrivePropertySettings
    {
        IEnumerable<PropertyDefinition> AvailablePropertyDefinitions { get; }
        IEnumerable<string> DefaultApiPropertyDefinitions { get; }
        IEnumerable<string> DefaultNsePropertyDefinitions { get; }
    }
}
