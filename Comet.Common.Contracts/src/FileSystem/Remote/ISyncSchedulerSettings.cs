/*
 * Supplies polling settings for sync scheduling: an intelligent-polling switch, threshold and
 * interval spans, and a cap on high-priority entries.
 */
using System;

namespace Comet.Common.Contracts.FileSystem.Remote
{
    public interface ISyncSchedulerSettings
    {
        bool UseIntelligentPolling { get; }
        TimeSpan GetProjectActivityPriorityThreshold();
        TimeSpan GetHighPriorityPollingInterval();
        TimeSpan GetIdlePollingInterval();
        TimeSpan GetNonPriorityPollingInterval();
        int GetMaxNumHighPriority();
    }
}
