/*
 * Selects how a project resolver finds project files; it is passed to the resolver factory.
 */
namespace Comet.Common.Contracts.Interfaces;

public enum InventorProjectResolverType
{
    UserLocated,
    SilentlyLocated,
    UserLocatedAndSilentlyLocated,
}
