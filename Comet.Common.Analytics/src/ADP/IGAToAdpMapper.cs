/*
 * Contract for mapping one analytics event onto an ADP waypoint.
 */
using Comet.Common.Contracts.Currency;

namespace Comet.Common.Analytics.ADP
{
    public interface IGAToAdpMapper
    {
        void MapAnalyticsEventToAdpWaypoint(AnalyticsEvent analyticsEvent);
    }
}
