/*
 * Maps a property definition id to its display name.
 */
namespace Comet.Common.Contracts.Interfaces;

public interface IPropertyHelper
{
    string GetPropertyDisplayNameFromSystemName(string propertyDefinitionId);
}
