using System;

namespace Comet.Common.Contracts.FileSystem.Remote
{
    //Helper interface to record a debug line in SyncScheduler.
    public interface ISyncSchedulerAnalyticsRecorder
    {
        /// <summary>
        /// Counts are gathered lazily through the delegate, only when logging runs.
        /// </summary>
        void LogAnalytics(Func<(int subscribedLocal, int subscribedRemote)> analyticsGatherer);
    }
}
