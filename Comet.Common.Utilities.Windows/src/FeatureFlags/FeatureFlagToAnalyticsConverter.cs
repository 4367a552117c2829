/*
 * Builds a compact text summary of selected feature flag values, with one "abbreviation=value"
 * pair per flag joined by ';'. CreateCustomDimensionValue drops duplicate flags, sorts the rest by
 * enum value and hands each one to AppendFlagAndValue, which writes the delimiter, gets the short
 * key from GetFeatureFlagAbbreviatedName and reads the matching property from the IFeatureFlags
 * instance. The value goes through one of three Append overloads, picked by the property's
 * declared type: booleans become T or F, nullable integers become invariant digits or N, and
 * string-list dictionaries become JSON or N. Both switches must cover the same enum members,
 * because a requested flag missing from either one throws NotImplementedException and no string is
 * returned.
 */
using Autodesk.Extensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Comet.Common.Contracts.Interfaces;

namespace Comet.Common.Utilities.FeatureFlags
{
    /// <summary>
    /// Converts all feature flags to a string.
    /// </summary>
    /// <remarks>
    /// Ideally this method would e part of the IFeatureFlags class. However, it must be a non-negligible amount of
    /// work done in the UI thread to demonstrate the cause of some of our hangs. Hence it is being placed in this other class.
    /// </remarks>
    public sealed class FeatureFlagToAnalyticsConverter : IFeatureFlagToAnalyticsConverter
    {
        // Revit uses '|' as an internal delimit char so we'll use ';' for ours. Otherwise, no info will be logged for
        // Revit.
        private const char delimiter = ';';

        /// <summary>
        /// Sits between the abbreviated name and the value inside one pair, so a single pair reads
        /// like "DelConf=T".
        /// </summary>
        private const char separator = '=';

        /// <summary>
        /// One of three overloads; the compiler picks one from the static type of the flag property
        /// passed in AppendFlagAndValue, so a property whose type none of the three accepts would
        /// not compile there.
        /// </summary>
        private static void Append(StringBuilder sb, bool val)
        {
            // Use single char booleans. Good for readability and to improve data transfer.
            sb.Append(val ? "T" : "F");
        }

        /// <summary>
        /// Plain int properties also land here through the implicit int to int? conversion.
        /// InvariantCulture keeps the digits free of group separators and locale-specific minus
        /// signs, so 1500 is written as "1500" and -3 as "-3" on every machine.
        /// </summary>
        private static void Append(StringBuilder sb, int? val)
        {
            // Use "N" to mean "null". "null" is too long of a string.
            sb.Append(val.HasValue ? val.Value.ToString(CultureInfo.InvariantCulture) : "N");
        }

        /// <summary>
        /// A non-null dictionary is written as its JSON text, so a key "seg" mapped to "a" and "b"
        /// becomes {"seg":["a","b"]}. Null uses the same "N" marker as a missing integer.
        /// </summary>
        private static void Append(StringBuilder sb, IReadOnlyDictionary<string, IEnumerable<string>> val)
        {
            sb.Append(val != null ? FeatureFlagUtils.ConvertLaunchDarklyJsonToString(val, CultureInfo.InvariantCulture) : "N");
        }

        /// <summary>
        /// Appends exactly one pair to sb and reads only the property that belongs to featureFlag,
        /// so the work grows with the length of the requested list, not with the number of flags
        /// defined.
        /// </summary>
        private static void AppendFlagAndValue(IFeatureFlags featureFlags, StringBuilder sb, IFeatureFlags.FeatureFlag featureFlag)
        {
            // The delimiter goes before every pair except the first. This relies on sb starting
            // empty for each CreateCustomDimensionValue call and on every abbreviation being
            // non-empty, so "A=T" followed by "B=4" gives "A=T;B=4" with no leading or trailing
            // ';'.
            if (sb.Length > 0)
            {
                sb.Append(delimiter);
            }
            // The key is looked up before any value is read, so an enum member without an
            // abbreviation throws before featureFlags is touched.
            sb.Append(GetFeatureFlagAbbreviatedName(featureFlag));
            sb.Append(separator);
            // Each case must read the property that matches its enum member. A case paired with
            // the wrong property would log another flag's value under this flag's abbreviation,
            // and no error would be raised.
            switch (featureFlag)
            {
                case IFeatureFlags.FeatureFlag.S3ConfiguredUploadChunkSize:
                    Append(sb, featureFlags.S3ConfiguredUploadChunkSize);
                    break;
                case IFeatureFlags.FeatureFlag.S3ConfiguredDownloadChunkSize:
                    Append(sb, featureFlags.S3ConfiguredDownloadChunkSize);
                    break;
                case IFeatureFlags.FeatureFlag.S3ConfiguredUploadTimeout:
                    Append(sb, featureFlags.S3ConfiguredUploadTimeout);
                    break;
                case IFeatureFlags.FeatureFlag.S3ConfiguredDownloadTimeout:
                    Append(sb, featureFlags.S3ConfiguredDownloadTimeout);
                    break;
                case IFeatureFlags.FeatureFlag.S3ConfiguredRetries:
                    Append(sb, featureFlags.S3ConfiguredRetries);
                    break;
                case IFeatureFlags.FeatureFlag.SyncApiHighPriorityPollingInterval:
                    Append(sb, featureFlags.SyncApiHighPriorityPollingInterval);
                    break;
                case IFeatureFlags.FeatureFlag.SyncApiNonPriorityPollingInterval:
                    Append(sb, featureFlags.SyncApiNonPriorityPollingInterval);
                    break;
                case IFeatureFlags.FeatureFlag.SyncApiIdlePollingInterval:
                    Append(sb, featureFlags.SyncApiIdlePollingInterval);
                    break;
                case IFeatureFlags.FeatureFlag.SyncApiProjectActivityPriorityThresholdMinutes:
                    Append(sb, featureFlags.SyncApiProjectActivityPriorityThresholdMinutes);
                    break;
                case IFeatureFlags.FeatureFlag.SyncApiPollingMaxHighPriority:
                    Append(sb, featureFlags.SyncApiPollingMaxHighPriority);
                    break;
                case IFeatureFlags.FeatureFlag.EnableProjectSelectionWithSearch:
                    Append(sb, featureFlags.EnableProjectSelectionWithSearch);
                    break;
                case IFeatureFlags.FeatureFlag.EnableProjectImportOnFirstStart:
                    Append(sb, featureFlags.EnableProjectImportOnFirstStart);
                    break;
                case IFeatureFlags.FeatureFlag.ExcludedFileExtensionsLists:
                    Append(sb, featureFlags.ExcludedFileExtensionsLists);
                    break;
                case IFeatureFlags.FeatureFlag.DeleteConfirmation:
                    Append(sb, featureFlags.DeleteConfirmation);
                    break;
                case IFeatureFlags.FeatureFlag.DeleteConfirmationFileThreshold:
                    Append(sb, featureFlags.DeleteConfirmationFileThreshold);
                    break;
                case IFeatureFlags.FeatureFlag.ProjectSubscriptionLimit:
                    Append(sb, featureFlags.ProjectSubscriptionLimit);
                    break;
                case IFeatureFlags.FeatureFlag.JobParallelism:
                    Append(sb, featureFlags.JobParallelism);
                    break;
                case IFeatureFlags.FeatureFlag.AddInProcessStartupTimeoutInSeconds:
                    Append(sb, featureFlags.AddInProcessStartupTimeoutInSeconds);
                    break;
                case IFeatureFlags.FeatureFlag.AddInProcessStartRetryCount:
                    Append(sb, featureFlags.AddInProcessStartRetryCount);
                    break;
                case IFeatureFlags.FeatureFlag.TrackAnalyticsToAdp:
                    Append(sb, featureFlags.TrackAnalyticsToAdp);
                    break;
                case IFeatureFlags.FeatureFlag.ShellContextMenus:
                    Append(sb, featureFlags.ShellContextMenus);
                    break;
                case IFeatureFlags.FeatureFlag.ImplicitLockingRules:
                    Append(sb, featureFlags.ImplicitLockingRules);
                    break;
                case IFeatureFlags.FeatureFlag.UseScanning:
                    Append(sb, featureFlags.UseScanning);
                    break;
                case IFeatureFlags.FeatureFlag.ISONamingStandardEnabled:
                    Append(sb, featureFlags.ISONamingStandardEnabled);
                    break;
                case IFeatureFlags.FeatureFlag.HydrationManagerWorkerCount:
                    Append(sb, featureFlags.HydrationManagerWorkerCount);
                    break;
                case IFeatureFlags.FeatureFlag.EnableAlternateDataStreamStartupTest:
                    Append(sb, featureFlags.EnableAlternateDataStreamStartupTest);
                    break;
                case IFeatureFlags.FeatureFlag.SkipScansFromDcActivity:
                    Append(sb, featureFlags.SkipScansFromDcActivity);
                    break;
                case IFeatureFlags.FeatureFlag.DragDropCommandsEnabled:
                    Append(sb, featureFlags.DragDropCommandsEnabled);
                    break;
                case IFeatureFlags.FeatureFlag.AllowSyncRootReregistration:
                    Append(sb, featureFlags.AllowSyncRootReregistration);
                    break;
                case IFeatureFlags.FeatureFlag.CFApiTransferBufferSize:
                    Append(sb, featureFlags.CFApiTransferBufferSize);
                    break;
                case IFeatureFlags.FeatureFlag.DownloadPipeSize:
                    Append(sb, featureFlags.DownloadPipeSize);
                    break;
                case IFeatureFlags.FeatureFlag.SignedUrlExpiryBufferSeconds:
                    Append(sb, featureFlags.SignedUrlExpiryBufferSeconds);
                    break;
                case IFeatureFlags.FeatureFlag.EnableMcp:
                    Append(sb, featureFlags.EnableMcp);
                    break;
                case IFeatureFlags.FeatureFlag.ShowHomeScreenOnJobFailure:
                    Append(sb, featureFlags.ShowHomeScreenOnJobFailure);
                    break;
                case IFeatureFlags.FeatureFlag.IExplorerCommandContextMenus:
                    Append(sb, featureFlags.IExplorerCommandContextMenus);
                    break;
                case IFeatureFlags.FeatureFlag.FosEnableXrefDumper:
                    Append(sb, featureFlags.FosEnableXrefDumper);
                    break;
                case IFeatureFlags.FeatureFlag.DebugOnlyUseTcpBindingForDcApiForUpdatingProxies:
                    Append(sb, featureFlags.DebugOnlyUseTcpBindingForDcApiForUpdatingProxies);
                    // The ViewDownload case starts on the same line as the preceding break, but it
                    // is still its own case label.
                    break; case IFeatureFlags.FeatureFlag.ViewDownload:
                    Append(sb, featureFlags.ViewDownload);
                    break;
                case IFeatureFlags.FeatureFlag.EnablePublicApi:
                    Append(sb, featureFlags.EnablePublicApi);
                    break;
                case IFeatureFlags.FeatureFlag.L2FSDocs:
                    Append(sb, featureFlags.L2FSDocs);
                    break;
                case IFeatureFlags.FeatureFlag.ScanningBulkChangesMigrateThreshold:
                    Append(sb, featureFlags.ScanningBulkChangesMigrateThreshold);
                    break;
                case IFeatureFlags.FeatureFlag.UseDriveLevelFileSystemWatcher:
                    Append(sb, featureFlags.UseDriveLevelFileSystemWatcher);
                    break;
                case IFeatureFlags.FeatureFlag.AggressiveCheckForDuplicateNamesLevel:
                    Append(sb, featureFlags.AggressiveCheckForDuplicateNamesLevel);
                    break;
                case IFeatureFlags.FeatureFlag.UseRollingLogs:
                    Append(sb, featureFlags.UseRollingLogs);
                    break;
                case IFeatureFlags.FeatureFlag.RollingLogsFileSizeLimitMegabytes:
                    Append(sb, featureFlags.RollingLogsFileSizeLimitMegabytes);
                    break;
                case IFeatureFlags.FeatureFlag.RollingLogsFileCountLimit:
                    Append(sb, featureFlags.RollingLogsFileCountLimit);
                    break;
                case IFeatureFlags.FeatureFlag.ImplicitLockPersistence:
                    Append(sb, featureFlags.ImplicitLockPersistence);
                    break;
                case IFeatureFlags.FeatureFlag.InventorImplicitLocking:
                    Append(sb, featureFlags.InventorImplicitLocking);
                    break;
                case IFeatureFlags.FeatureFlag.ClearInSyncOnFileModify:
                    Append(sb, featureFlags.ClearInSyncOnFileModify);
                    break;
                case IFeatureFlags.FeatureFlag.ActivityLog:
                    Append(sb, featureFlags.ActivityLog);
                    break;
                case IFeatureFlags.FeatureFlag.ActivityLogRetentionDays:
                    Append(sb, featureFlags.ActivityLogRetentionDays);
                    break;
                case IFeatureFlags.FeatureFlag.ActivityLogMaxSizeMb:
                    Append(sb, featureFlags.ActivityLogMaxSizeMb);
                    break;
                case IFeatureFlags.FeatureFlag.PermissionsSyncIntervalSeconds:
                    Append(sb, featureFlags.PermissionsSyncIntervalSeconds);
                    break;
                case IFeatureFlags.FeatureFlag.UseUdaDetailsPanel:
                    Append(sb, featureFlags.UseUdaDetailsPanel);
                    break;
                case IFeatureFlags.FeatureFlag.NamingStandardV2:
                    Append(sb, featureFlags.NamingStandardV2);
                    break;
                case IFeatureFlags.FeatureFlag.EnableActivityServiceLogging:
                    Append(sb, featureFlags.EnableActivityServiceLogging);
                    break;
                // Reached for any enum member that has no case above, including a numeric value
                // cast to the enum that has no name. The exception leaves earlier pairs in sb but
                // aborts the whole CreateCustomDimensionValue call. A new flag that callers
                // request therefore needs a case here and one in GetFeatureFlagAbbreviatedName.
                default:
                    throw new NotImplementedException($"Feature flag conversion for {featureFlag} is not implemented.");
            }
        }

        /// <summary>
        /// Maps each flag to the short key used in the output. Keys should stay distinct from one
        /// another and free of ';' and '=', because those characters mark the pair and key-value
        /// boundaries, and a repeated key would make two flags indistinguishable in the logged
        /// string.
        /// </summary>
        private static string GetFeatureFlagAbbreviatedName(IFeatureFlags.FeatureFlag featureFlag)
        {
            // Some cases here are in a different order from the value switch, such as
            // DownloadPipeSize before CFApiTransferBufferSize. Case order inside a switch has no
            // effect; the output order comes only from the sort in CreateCustomDimensionValue.
            switch (featureFlag)
            {
                case IFeatureFlags.FeatureFlag.S3ConfiguredUploadChunkSize:
                    return "S3UCs";
                case IFeatureFlags.FeatureFlag.S3ConfiguredDownloadChunkSize:
                    return "S3DCs";
                case IFeatureFlags.FeatureFlag.S3ConfiguredUploadTimeout:
                    return "S3UTo";
                case IFeatureFlags.FeatureFlag.S3ConfiguredDownloadTimeout:
                    return "S3DTo";
                case IFeatureFlags.FeatureFlag.S3ConfiguredRetries:
                    return "S3Ret";
                case IFeatureFlags.FeatureFlag.SyncApiHighPriorityPollingInterval:
                    return "SAHPPI";
                case IFeatureFlags.FeatureFlag.SyncApiNonPriorityPollingInterval:
                    return "SANPPI";
                case IFeatureFlags.FeatureFlag.SyncApiIdlePollingInterval:
                    return "SAIPI";
                case IFeatureFlags.FeatureFlag.SyncApiProjectActivityPriorityThresholdMinutes:
                    return "SAPAPT";
                case IFeatureFlags.FeatureFlag.SyncApiPollingMaxHighPriority:
                    return "SAMxHP";
                case IFeatureFlags.FeatureFlag.EnableProjectSelectionWithSearch:
                    return "PrjSelSrch";
                case IFeatureFlags.FeatureFlag.EnableProjectImportOnFirstStart:
                    return "PrjImp1st";
                case IFeatureFlags.FeatureFlag.ExcludedFileExtensionsLists:
                    return "ExclFileExt";
                case IFeatureFlags.FeatureFlag.DeleteConfirmation:
                    return "DelConf";
                case IFeatureFlags.FeatureFlag.DeleteConfirmationFileThreshold:
                    return "DelConfFileThresh";
                case IFeatureFlags.FeatureFlag.ProjectSubscriptionLimit:
                    return "PrjLmt";
                case IFeatureFlags.FeatureFlag.JobParallelism:
                    return "JobParallel";
                case IFeatureFlags.FeatureFlag.AddInProcessStartupTimeoutInSeconds:
                    return "AddInStart";
                case IFeatureFlags.FeatureFlag.AddInProcessStartRetryCount:
                    return "AddInRetry";
                case IFeatureFlags.FeatureFlag.TrackAnalyticsToAdp:
                    return "AnalyticsToAdp";
                case IFeatureFlags.FeatureFlag.ShellContextMenus:
                    return "ShellCtxMenu";
                case IFeatureFlags.FeatureFlag.ImplicitLockingRules:
                    return "ImplLockingRules";
                case IFeatureFlags.FeatureFlag.UseScanning:
                    return "UseScan";
                case IFeatureFlags.FeatureFlag.ISONamingStandardEnabled:
                    return "NamingStandard";
                case IFeatureFlags.FeatureFlag.HydrationManagerWorkerCount:
                    return "HydMgrWrkrCount";
                case IFeatureFlags.FeatureFlag.EnableAlternateDataStreamStartupTest:
                    return "EnADSStrtupTst";
                case IFeatureFlags.FeatureFlag.SkipScansFromDcActivity:
                    return "SkipScnDCAct";
                case IFeatureFlags.FeatureFlag.DragDropCommandsEnabled:
                    return "DragDropCmds";
                case IFeatureFlags.FeatureFlag.AllowSyncRootReregistration:
                    return "ReRegSyncRt";
                case IFeatureFlags.FeatureFlag.DownloadPipeSize:
                    return "DLPipeSz";
                case IFeatureFlags.FeatureFlag.CFApiTransferBufferSize:
                    return "CFApiBufSz";
                case IFeatureFlags.FeatureFlag.SignedUrlExpiryBufferSeconds:
                    return "SigndUrlBufSec";
                case IFeatureFlags.FeatureFlag.EnableMcp:
                    return "MCP";
                case IFeatureFlags.FeatureFlag.ShowHomeScreenOnJobFailure:
                    return "ShwHmOnJbFl";
                case IFeatureFlags.FeatureFlag.IExplorerCommandContextMenus:
                    return "IExplMenu";
                case IFeatureFlags.FeatureFlag.FosEnableXrefDumper:
                    return "FosXrefDump";
                case IFeatureFlags.FeatureFlag.DebugOnlyUseTcpBindingForDcApiForUpdatingProxies:
                    return "DbgTcpDcApiUpdPx";
                case IFeatureFlags.FeatureFlag.ViewDownload:
                    return "VWDL";
                case IFeatureFlags.FeatureFlag.EnablePublicApi:
                    return "PubApi";
                case IFeatureFlags.FeatureFlag.L2FSDocs:
                    return "L2FSDocs";
                case IFeatureFlags.FeatureFlag.ScanningBulkChangesMigrateThreshold:
                    return "ScnBulk";
                case IFeatureFlags.FeatureFlag.AggressiveCheckForDuplicateNamesLevel:
                    return "AggChkDupNamesLvl";
                case IFeatureFlags.FeatureFlag.UseRollingLogs:
                    return "UseRollLogs";
                case IFeatureFlags.FeatureFlag.RollingLogsFileSizeLimitMegabytes:
                    return "RollLogsFileSzMB";
                case IFeatureFlags.FeatureFlag.RollingLogsFileCountLimit:
                    return "RollLogsFileCntB";
                case IFeatureFlags.FeatureFlag.UseDriveLevelFileSystemWatcher:
                    return "UseDrvLvlFSW";
                case IFeatureFlags.FeatureFlag.ImplicitLockPersistence:
                    return "ImplLckPers";
                case IFeatureFlags.FeatureFlag.InventorImplicitLocking:
                    return "InvImplLck";
                case IFeatureFlags.FeatureFlag.ClearInSyncOnFileModify:
                    return "ClrInSyncOnMod";
                case IFeatureFlags.FeatureFlag.ActivityLog:
                    return "ActLog";
                case IFeatureFlags.FeatureFlag.ActivityLogRetentionDays:
                    return "ActLogRetDays";
                case IFeatureFlags.FeatureFlag.ActivityLogMaxSizeMb:
                    return "ActLogMaxMb";
                case IFeatureFlags.FeatureFlag.PermissionsSyncIntervalSeconds:
                    return "PermSyncIntSec";
                case IFeatureFlags.FeatureFlag.UseUdaDetailsPanel:
                    return "UseUdaDtlPnl";
                case IFeatureFlags.FeatureFlag.NamingStandardV2:
                    return "NamStdV2";
                case IFeatureFlags.FeatureFlag.EnableActivityServiceLogging:
                    return "EnActSvcLog";
                // Follows the same failure rule as the value switch. Because this lookup runs
                // first in AppendFlagAndValue, its message is the one a caller sees when a flag is
                // missing from both switches.
                default:
                    throw new NotImplementedException($"Feature flag abbreviation not specified for {featureFlag}.");
            }
        }

        /// <summary>
        /// Returns "" for an empty list; otherwise it returns one pair per distinct flag in
        /// ascending enum order. For example, a list that holds JobParallelism twice and one other
        /// flag once gives two pairs, not three.
        /// </summary>
        public string CreateCustomDimensionValue(IFeatureFlags featureFlags, IEnumerable<IFeatureFlags.FeatureFlag> flagList)
        {
            // Only flagList is checked. featureFlags is dereferenced only when a pair is written,
            // so a null featureFlags with an empty list still returns "", while a null one with
            // any flag raises NullReferenceException.
            Check.IsNotNull(flagList, nameof(flagList));
            var sb = new StringBuilder();
            // Distinct uses the enum's default equality, so a flag listed several times is written
            // once. ToList materializes the sequence, so flagList is enumerated only a single
            // time.
            List<IFeatureFlags.FeatureFlag> distinctFlags = flagList.Distinct().ToList();
            // List.Sort on an enum compares the underlying numeric values. The output order
            // therefore depends only on the enum member values, never on the caller's order, and
            // the same flags given in different orders produce identical strings.
            distinctFlags.Sort();
            foreach (IFeatureFlags.FeatureFlag featureFlag in distinctFlags)
            {
                // All pairs share one StringBuilder, which lets the delimiter check in
                // AppendFlagAndValue see what earlier iterations wrote.
                AppendFlagAndValue(featureFlags, sb, featureFlag);
            }
            // If any flag throws partway through the loop, this line is never reached and no
            // partial string is returned.
            return sb.ToString();
        }
    }
}
