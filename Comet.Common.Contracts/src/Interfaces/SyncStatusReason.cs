/*
 * Sync state; Enabled has the value 0, so it is the default.
 */
namespace Comet.Common.Contracts.Interfaces;

public enum SyncStatusReason
{
    Enabled,
    DisabledReasonUnknown,
    DisabledOfflineMode,
    DisabledMigrationInProgress,
    DisabledSignedOut,
}
