/*
 * Collects the string keys under which feature flags are stored and looked up. FeatureFlagsKey
 * stands apart from the nested InternalKey class, which holds one key per flag, each value spelled
 * exactly like its constant name. Because lookups go by these strings, changing a value makes a
 * stored flag under the old string unreachable through the new key.
 */
using System.Diagnostics.CodeAnalysis;
namespace Comet.Common.Contracts.Currency
{
    public static class FeatureFlagConstants
    {
        public const string FeatureFlagsKey = "FeatureFlagsKey";

        // Note that these keys need to be kept in sync with the property names in the FeatureFlags class

        [ExcludeFromCodeCoverage]
        public static class InternalKey
        {
            /// <summary>
            /// S3 transfer tuning keys: chunk sizes and timeouts for upload and download, plus a
            /// retry count.
            /// </summary>
            public const string S3ConfiguredUploadChunkSize = "S3ConfiguredUploadChunkSize";
            public const string S3ConfiguredDownloadChunkSize = "S3ConfiguredDownloadChunkSize";
            public const string S3ConfiguredUploadTimeout = "S3ConfiguredUploadTimeout";
            public const string S3ConfiguredDownloadTimeout = "S3ConfiguredDownloadTimeout";
            public const string S3ConfiguredRetries = "S3ConfiguredRetries";
            /// <summary>
            /// Sync API polling keys for high-priority, non-priority and idle intervals, with a
            /// project activity threshold named in minutes.
            /// </summary>
            public const string SyncApiHighPriorityPollingInterval = "SyncApiHighPriorityPollingInterval";
            public const string SyncApiNonPriorityPollingInterval = "SyncApiNonPriorityPollingInterval";
            public const string SyncApiIdlePollingInterval = "SyncApiIdlePollingInterval";
            public const string SyncApiProjectActivityPriorityThresholdMinutes = "SyncApiProjectActivityPriorityThresholdMinutes";
            /// <summary>
            /// Project selection and first-start import switches.
            /// </summary>
            public const string EnableProjectSelectionWithSearch = "EnableProjectSelectionWithSearch";
            public const string EnableProjectImportOnFirstStart = "EnableProjectImportOnFirstStart";
            /// <summary>
            /// DeleteConfirmation pairs with a separate key for its file count threshold.
            /// </summary>
            public const string DeleteConfirmation = "DeleteConfirmation";
            public const string DeleteConfirmationFileThreshold = "DeleteConfirmationFileThreshold";
            public const string ExcludedFileExtensionsLists = "ExcludedFileExtensionsLists";
            /// <summary>
            /// Key for the limit on project subscriptions.
            /// </summary>
            public const string ProjectSubscriptionLimit = "ProjectSubscriptionLimit";
            /// <summary>
            /// Key for the maximum number of high-priority polls.
            /// </summary>
            public const string SyncApiPollingMaxHighPriority = "SyncApiPollingMaxHighPriority";
            public const string JobParallelism = "JobParallelism";
            /// <summary>
            /// Add-in process startup keys, named for a timeout in seconds and a retry count.
            /// </summary>
            public const string AddInProcessStartupTimeoutInSeconds = "AddInProcessStartupTimeoutInSeconds";
            public const string AddInProcessStartRetryCount = "AddInProcessStartRetryCount";
            public const string TrackAnalyticsToAdp = "TrackAnalyticsToAdp";
            public const string ShellContextMenus = "ShellContextMenus";
            public const string ImplicitLockingRules = "ImplicitLockingRules";
            public const string UseScanning = "UseScanning";
            public const string ISONamingStandardEnabled = "ISONamingStandardEnabled";
            /// <summary>
            /// Key for the number of hydration manager workers.
            /// </summary>
            public const string HydrationManagerWorkerCount = "HydrationManagerWorkerCount";
            public const string EnableAlternateDataStreamStartupTest = "EnableAlternateDataStreamStartupTest";
            public const string SkipScansFromDcActivity = "SkipScansFromDcActivity";
            public const string DragDropCommandsEnabled = "DragDropCommandsEnabled";
            public const string AllowSyncRootReregistration = "AllowSyncRootReregistration";
            /// <summary>
            /// Transfer buffer sizing keys and a signed URL expiry buffer named in seconds.
            /// </summary>
            public const string DownloadPipeSize = "DownloadPipeSize";
            public const string CFApiTransferBufferSize = "CFApiTransferBufferSize";
            public const string SignedUrlExpiryBufferSeconds = "SignedUrlExpiryBufferSeconds";
            public const string EnableMcp = "EnableMcp";
            public const string ShowHomeScreenOnJobFailure = "ShowHomeScreenOnJobFailure";
            public const string IExplorerCommandContextMenus = "IExplorerCommandContextMenus";
            public const string FosEnableXrefDumper = "FosEnableXrefDumper";
            /// <summary>
            /// This key's name ties it to debug use with a TCP binding for updating proxies.
            /// </summary>
            public const string DebugOnlyUseTcpBindingForDcApiForUpdatingProxies = "DebugOnlyUseTcpBindingForDcApiForUpdatingProxies";
            public const string ViewDownload = "ViewDownload";
            public const string EnablePublicApi = "EnablePublicApi";
            public const string L2FSDocs = "L2FSDocs";
            /// <summary>
            /// Key for the threshold at which scanning bulk changes migrate.
            /// </summary>
            public const string ScanningBulkChangesMigrateThreshold = "ScanningBulkChangesMigrateThreshold";
            public const string UseDriveLevelFileSystemWatcher = "UseDriveLevelFileSystemWatcher";
            public const string AggressiveCheckForDuplicateNamesLevel = "AggressiveCheckForDuplicateNamesLevel";
            /// <summary>
            /// Rolling log keys: an on switch plus size limit in megabytes and file count limit.
            /// </summary>
            public const string UseRollingLogs = "UseRollingLogs";
            public const string RollingLogsFileSizeLimitMegabytes = "RollingLogsFileSizeLimitMegabytes";
            public const string RollingLogsFileCountLimit = "RollingLogsFileCountLimit";
            public const string ImplicitLockPersistence = "ImplicitLockPersistence";
            public const string InventorImplicitLocking = "InventorImplicitLocking";
            public const string ClearInSyncOnFileModify = "ClearInSyncOnFileModify";
            /// <summary>
            /// Activity log keys: an on switch, retention in days and maximum size in megabytes.
            /// </summary>
            public const string ActivityLog = "ActivityLog";
            public const string ActivityLogRetentionDays = "ActivityLogRetentionDays";
            public const string ActivityLogMaxSizeMb = "ActivityLogMaxSizeMb";
            /// <summary>
            /// Key for the permissions sync interval, named in seconds.
            /// </summary>
            public const string PermissionsSyncIntervalSeconds = "PermissionsSyncIntervalSeconds";
            public const string UseUdaDetailsPanel = "UseUdaDetailsPanel";
            public const string NamingStandardV2 = "NamingStandardV2";
            public const string EnableActivityServiceLogging = "EnableActivityServiceLogging";
        }
    }
}
