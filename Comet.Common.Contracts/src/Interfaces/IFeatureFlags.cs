/*
 * Holds remotely tunable settings. The nested FeatureFlag enum names each one, and each enum
 * member has a property of the same name below. Numeric settings are int?, switches are bool, and
 * list-valued settings are read-only dictionaries of string sequences. The enum also works as a
 * selector, as IFeatureFlagToAnalyticsConverter takes a list of FeatureFlag values. Some members
 * are listed in a different order in the enum and in the properties, so pair them by name and not
 * by position.
 */
using System.Collections.Generic;

namespace Comet.Common.Contracts.Interfaces
{
    public interface IFeatureFlags
    {
        /// <summary>
        /// The members have implicit values counting up from zero in declaration order. Inserting a
        /// member mid-list renumbers every member after it, so add new flags at the end wherever
        /// the ordinals are stored or compared.
        /// </summary>
        public enum FeatureFlag
        {
            /// <summary>
            /// This first member is ordinal 0; the five S3 members take ordinals 0 to 4, and each
            /// has an int? property below.
            /// </summary>
            S3ConfiguredUploadChunkSize,
            S3ConfiguredDownloadChunkSize,
            S3ConfiguredUploadTimeout,
            S3ConfiguredDownloadTimeout,
            S3ConfiguredRetries,
            SyncApiHighPriorityPollingInterval,
            /// <summary>
            /// Here Idle comes before NonPriority, while the properties list NonPriority first;
            /// match the two by name.
            /// </summary>
            SyncApiIdlePollingInterval,
            SyncApiNonPriorityPollingInterval,
            SyncApiProjectActivityPriorityThresholdMinutes,
            EnableProjectSelectionWithSearch,
            EnableProjectImportOnFirstStart,
            ExcludedFileExtensionsLists,
            DeleteConfirmation,
            DeleteConfirmationFileThreshold,
            ProjectSubscriptionLimit,
            /// <summary>
            /// This member sits apart from the other SyncApi members at ordinal 15, while its
            /// property directly follows the other SyncApi properties.
            /// </summary>
            SyncApiPollingMaxHighPriority,
            JobParallelism,
            AddInProcessStartupTimeoutInSeconds,
            AddInProcessStartRetryCount,
            TrackAnalyticsToAdp,
            ShellContextMenus,
            ImplicitLockingRules,
            UseScanning,
            ISONamingStandardEnabled,
            HydrationManagerWorkerCount,
            EnableAlternateDataStreamStartupTest,
            SkipScansFromDcActivity,
            DragDropCommandsEnabled,
            AllowSyncRootReregistration,
            DownloadPipeSize,
            CFApiTransferBufferSize,
            SignedUrlExpiryBufferSeconds,
            EnableMcp,
            ShowHomeScreenOnJobFailure,
            IExplorerCommandContextMenus,
            FosEnableXrefDumper,
            DebugOnlyUseTcpBindingForDcApiForUpdatingProxies,
            ViewDownload,
            EnablePublicApi,
            L2FSDocs,
            ScanningBulkChangesMigrateThreshold,
            UseDriveLevelFileSystemWatcher,
            AggressiveCheckForDuplicateNamesLevel,
            UseRollingLogs,
            RollingLogsFileSizeLimitMegabytes,
            RollingLogsFileCountLimit,
            ImplicitLockPersistence,
            InventorImplicitLocking,
            ClearInSyncOnFileModify,
            ActivityLog,
            ActivityLogRetentionDays,
            ActivityLogMaxSizeMb,
            PermissionsSyncIntervalSeconds,
            UseUdaDetailsPanel,
            NamingStandardV2,
            /// <summary>
            /// Last member, ordinal 55, so the enum has 56 members.
            /// </summary>
            EnableActivityServiceLogging
        }


        /// <summary>
        /// Numeric settings are int?, so a value can be null; callers must check for it or fall
        /// back with ??, for instance ?? 4 to get 4 when the value is unset.
        /// </summary>
        public int? S3ConfiguredUploadChunkSize { get; }
        public int? S3ConfiguredDownloadChunkSize { get; }
        public int? S3ConfiguredUploadTimeout { get; }
        public int? S3ConfiguredDownloadTimeout { get; }
        public int? S3ConfiguredRetries { get; }
        public int? SyncApiHighPriorityPollingInterval { get; }
        public int? SyncApiNonPriorityPollingInterval { get; }
        public int? SyncApiIdlePollingInterval { get; }
        public int? SyncApiProjectActivityPriorityThresholdMinutes { get; }
        public int? SyncApiPollingMaxHighPriority { get; }
        public int? JobParallelism { get; }
        /// <summary>
        /// Switches are plain bool with no null state, so an unset switch and an explicit false
        /// look the same to callers.
        /// </summary>
        public bool EnableProjectSelectionWithSearch { get; }
        public bool EnableProjectImportOnFirstStart { get; }
        /// <summary>
        /// Maps a string key to a sequence of strings; callers see the map only through a read-only
        /// dictionary type.
        /// </summary>
        public IReadOnlyDictionary<string, IEnumerable<string>> ExcludedFileExtensionsLists { get; }
        public bool DeleteConfirmation { get; }
        public int? DeleteConfirmationFileThreshold { get; }
        public int? ProjectSubscriptionLimit { get; }
        public int? AddInProcessStartupTimeoutInSeconds { get; }
        public int? AddInProcessStartRetryCount { get; }
        public bool TrackAnalyticsToAdp { get; }
        public bool ShellContextMenus { get; }
        /// <summary>
        /// Same read-only dictionary shape as ExcludedFileExtensionsLists.
        /// </summary>
        public IReadOnlyDictionary<string, IEnumerable<string>> ImplicitLockingRules { get; }
        public bool UseScanning { get; }
        public bool ISONamingStandardEnabled { get; }
        public int? HydrationManagerWorkerCount { get; }
        public bool EnableAlternateDataStreamStartupTest { get; }
        public bool SkipScansFromDcActivity { get; }
        public bool DragDropCommandsEnabled { get; }
        public bool AllowSyncRootReregistration { get; }
        public int? DownloadPipeSize { get; }
        public int? CFApiTransferBufferSize { get; }
        public int? SignedUrlExpiryBufferSeconds { get; }
        public bool EnableMcp { get; }
        public bool ShowHomeScreenOnJobFailure { get; }
        public bool IExplorerCommandContextMenus { get; }
        public bool FosEnableXrefDumper { get; }
        public bool DebugOnlyUseTcpBindingForDcApiForUpdatingProxies { get; }
        public bool ViewDownload { get; }
        public bool EnablePublicApi { get; }
        public bool L2FSDocs { get; }
        public int? ScanningBulkChangesMigrateThreshold { get; }
        public bool UseDriveLevelFileSystemWatcher { get; }
        /// <summary>
        /// An int? level rather than a bool switch, so this setting can hold more than two states.
        /// </summary>
        public int? AggressiveCheckForDuplicateNamesLevel { get; }
        public bool UseRollingLogs { get; }
        public int? RollingLogsFileSizeLimitMegabytes { get; }
        public int? RollingLogsFileCountLimit { get; }
        public bool ImplicitLockPersistence { get; }
        public bool InventorImplicitLocking { get; }
        public bool ClearInSyncOnFileModify { get; }
        public bool ActivityLog { get; }
        public int? ActivityLogRetentionDays { get; }
        public int? ActivityLogMaxSizeMb { get; }
        public int? PermissionsSyncIntervalSeconds { get; }
        public bool UseUdaDetailsPanel { get; }
        public bool NamingStandardV2 { get; }
        /// <summary>
        /// Last property; it pairs with the last enum member, ordinal 55.
        /// </summary>
        public bool EnableActivityServiceLogging { get; }
    }
}
