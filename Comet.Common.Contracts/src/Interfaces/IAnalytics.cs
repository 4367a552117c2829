/*
 * Tracks analytics events, either from raw fields or as AnalyticsEvent objects, singly or in
 * batches; only TrackEventWithTask returns a Task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Comet.Common.Contracts.Currency;

namespace Comet.Common.Contracts.Interfaces
{
    public interface IAnalytics
    {
        void TrackEvent(string category, string action, string label, long value, bool nonInteractiveEvent = false);

        void TrackEvent(AnalyticsEvent analyticsEvent);

        void TrackEvent(IEnumerable<AnalyticsEvent> analyticsEvents);

        Task TrackEventWithTask(IEnumerable<AnalyticsEvent> analyticsEvents);
    }
}
