/*
 * Feature flag values: a project subscription limit and a switch for project selection with
 * search.
 */
namespace Comet.Common.Contracts.Interfaces;

public interface IValidatedFeatureFlags
{
    int ProjectSubscriptionLimit { get; }
    bool EnableProjectSelectionWithSearch { get; }
}
