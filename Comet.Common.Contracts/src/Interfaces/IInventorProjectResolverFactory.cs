/*
 * Factory that returns a project resolver for a given resolver type.
 */
namespace Comet.Common.Contracts.Interfaces;

public interface IInventorProjectResolverFactory
{
    IInventorProjectResolver Create(InventorProjectResolverType type);
}
