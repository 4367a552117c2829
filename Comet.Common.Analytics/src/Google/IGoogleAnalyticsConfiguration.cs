/*
 * Settings GoogleAnalytics needs to fill the tid and cid parameters.
 */
namespace Comet.Common.Analytics.Google
{
    internal interface IGoogleAnalyticsConfiguration
    {
        string GetUniqueUserId();
        string TrackingId { get; }
    }
}
