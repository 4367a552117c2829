/*
 * Reports whether sync is enabled and the status reason behind it, and raises an event when that
 * changes.
 */
using System;
using Comet.Common.Contracts.Currency;

namespace Comet.Common.Contracts.Interfaces;

public interface ISyncStatusEnabled
{
    event EventHandler<EventArgs> SyncEnabledChanged;

    SyncStatusReason GetSyncStatus();

    bool IsSyncEnabled();
}
