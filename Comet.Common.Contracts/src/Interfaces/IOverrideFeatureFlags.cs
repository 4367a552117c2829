/*
 * Returns Nullable<T> feature flag values by name, either in general or from the registry.
 */
namespace Comet.Common.Contracts.Interfaces;

public interface IOverrideFeatureFlags
{
    T? GetFeatureFlag<T>(string name) where T : struct;

    T? GetRegistryFeatureFlag<T>(string name) where T : struct;
}
