/*
 * Supplies the sync subscription compaction interval as a TimeSpan.
 */
using System;

namespace Comet.Common.Contracts.Interfaces;

public interface ISyncStoreSettings
{
    TimeSpan GetSyncSubscriptionCompactionInterval();
}
