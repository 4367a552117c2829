/*
 * Builds a custom dimension string for analytics from a chosen list of flags, read against a
 * feature flag set.
 */
using System.Collections.Generic;

namespace Comet.Common.Contracts.Interfaces
{
    public interface IFeatureFlagToAnalyticsConverter
    {
        string CreateCustomDimensionValue(IFeatureFlags featureFlags, IEnumerable<IFeatureFlags.FeatureFlag> flagList);
    }
}
