/*
 * Builds one compact text value that records the current setting of each requested feature flag,
 * as abbreviated name and value pairs joined by ';', for use as an analytics custom dimension.
 * CreateCustomDimensionValue removes duplicate flags, sorts them and passes each one, together
 * with a single shared StringBuilder, to AppendFlagAndValue. That method writes the delimiter, the
 * short code from GetFeatureFlagAbbreviatedName and '=', and then reads the flag's property and
 * writes its value through the Append overload that matches the property's static type. The class
 * keeps no instance state, so the StringBuilder is the only thing the calls share. Any flag that
 * lacks a case in either switch throws NotImplementedException, so a new flag needs a case in both
 * switches.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Extensions;
using Comet.Common.Contracts.Interfaces;
using StringBuilder = System.Text.StringBuilder;

namespace Comet.Common.Utilities.FeatureFlags
{
    /// <summary>
    /// This class handles converting individual feature flag settings into a single string. The string follows the format:
    /// FFName=Value;FFName=Value;etc.
    /// </summary>
    public sealed class FeatureFlagToGoogleAnalyticsConverter : IFeatureFlagToAnalyticsConverter
    {                
        /// <summary>
        /// Goes between name and value pairs. The separator below goes between a name and its
        /// value, so a pair looks like "Code=Value".
        /// </summary>
        private const char delimiter = ';';
        private const char separator = '=';

        /// <summary>
        /// Writes booleans as a single letter, T for true and F for false, which keeps the
        /// dimension value short.
        /// </summary>
        private static void Append(StringBuilder sb, bool val)
        {
            sb.Append(val ? "T" : "F");
        }

        /// <summary>
        /// Writes a nullable integer as its invariant-culture digits, or as "N" when there is no
        /// value, so that a missing value is never mistaken for 0. Properties typed as plain int
        /// also bind to this overload through the implicit conversion to int?.
        /// </summary>
        private static void Append(StringBuilder sb, int? val)
        {
            sb.Append(val != null
                ? val.Value.ToString(CultureInfo.InvariantCulture)
                : "N");
        }

        /// <summary>
        /// Passes dictionary-valued flags to FeatureFlagUtils.ConvertLaunchDarklyJsonToString with
        /// the invariant culture. A null dictionary is written as "N", the same marker the nullable
        /// integer overload uses.
        /// </summary>
        private static void Append(StringBuilder sb, IReadOnlyDictionary<string, IEnumerable<string>> val)
        {
            sb.Append(val != null
                ? FeatureFlagUtils.ConvertLaunchDarklyJsonToString(val, CultureInfo.InvariantCulture)
                : "N");
        }

        /// <summary>
        /// Appends one complete "code=value" pair to sb. The choice to add a delimiter depends only
        /// on whether sb already has content, so sb must be empty or hold only pairs written by
        /// earlier calls to this method.
        /// </summary>
        private static void AppendFlagAndValue(IFeatureFlags featureFlags, StringBuilder sb,
            IFeatureFlags.FeatureFlag featureFlag)
        {
            // Adds the delimiter only after the first pair, so the result never starts with ';'.
            // With two flags the output has the shape "CodeA=x;CodeB=y".
            if (sb.Length > 0)
            {
                sb.Append(delimiter);
            }

            // The abbreviation is looked up before any value is read. A flag missing from
            // GetFeatureFlagAbbreviatedName therefore throws at this point, after at most a
            // delimiter has been written.
            sb.Append(GetFeatureFlagAbbreviatedName(featureFlag));
            sb.Append(separator);

            // Maps each enum member to the matching IFeatureFlags property. The compiler picks the
            // Append overload from each property's declared type, so changing a property's type
            // changes how its value is written. The order of the cases has no effect on the
            // output, because the caller sorts the flags first.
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
                case IFeatureFlags.FeatureFlag.FilterDriverWorkspaceProtection:
                    Append(sb, featureFlags.FilterDriverWorkspaceProtection);
                    break;
                case IFeatureFlags.FeatureFlag.FilterDriverImplicitLocking:
                    Append(sb, featureFlags.FilterDriverImplicitLocking);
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
                case IFeatureFlags.FeatureFlag.TrackAnalyticsToGoogle:
                    Append(sb, featureFlags.TrackAnalyticsToGoogle);
                    break;
                case IFeatureFlags.FeatureFlag.ShellContextMenus:
                    Append(sb, featureFlags.ShellContextMenus);
                    break;
                case IFeatureFlags.FeatureFlag.StructuredStorageContentsChangedCheck:
                    Append(sb, featureFlags.StructuredStorageContentsChangedCheck);
                    break;
                case IFeatureFlags.FeatureFlag.AutoMigrateToRocksDB:
                    Append(sb, featureFlags.AutoMigrateToRocksDB);
                    break;
                case IFeatureFlags.FeatureFlag.ImplicitLockingRules:
                    Append(sb, featureFlags.ImplicitLockingRules);
                    break;
                case IFeatureFlags.FeatureFlag.UseScanning:
                    Append(sb, featureFlags.UseScanning);
                    break;
                case IFeatureFlags.FeatureFlag.StartupUnsyncScan:
                    Append(sb, featureFlags.StartupUnsyncScan);
                    break;
                case IFeatureFlags.FeatureFlag.SkipAutoViewableOnUpload:
                    Append(sb, featureFlags.SkipAutoViewableOnUpload);
                    break;
                case IFeatureFlags.FeatureFlag.BypassIdsdkShutdown:
                    Append(sb, featureFlags.BypassIdsdkShutdown);
                    break;
                case IFeatureFlags.FeatureFlag.ISONamingStandardEnabled:
                    Append(sb, featureFlags.ISONamingStandardEnabled);
                    break;
                case IFeatureFlags.FeatureFlag.ScanningRestrictsRemoteToLocal:
                    Append(sb, featureFlags.ScanningRestrictsRemoteToLocal);
                    break;
                case IFeatureFlags.FeatureFlag.UseHydrationManager:
                    Append(sb, featureFlags.UseHydrationManager);
                    break;
                case IFeatureFlags.FeatureFlag.HydrationManagerWorkerCount:
                    Append(sb, featureFlags.HydrationManagerWorkerCount);
                    break;
                case IFeatureFlags.FeatureFlag.UploadWizardVersion2:
                    Append(sb, featureFlags.UploadWizardVersion2);
                    break;
                case IFeatureFlags.FeatureFlag.EnableAlternateDataStreamStartupTest:
                    Append(sb, featureFlags.EnableAlternateDataStreamStartupTest);
                    break;
                case IFeatureFlags.FeatureFlag.SkipScansFromDcActivity:
                    Append(sb, featureFlags.SkipScansFromDcActivity);
                    break;
                case IFeatureFlags.FeatureFlag.DataPanel:
                    Append(sb, featureFlags.DataPanel);
                    break;
                case IFeatureFlags.FeatureFlag.DragDropCommandsEnabled:
                    Append(sb, featureFlags.DragDropCommandsEnabled);
                    break;
                case IFeatureFlags.FeatureFlag.AllowSyncRootReregistration:
                    Append(sb, featureFlags.AllowSyncRootReregistration);
                    break;
                case IFeatureFlags.FeatureFlag.DownloadPipeSize:
                    Append(sb, featureFlags.DownloadPipeSize);
                    break;
                case IFeatureFlags.FeatureFlag.CFApiTransferBufferSize:
                    Append(sb, featureFlags.CFApiTransferBufferSize);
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
                case IFeatureFlags.FeatureFlag.OnlineOnlyFilesHydrationStrategy:
                    // The explicit cast sends this value through the nullable integer overload, so
                    // it is written as a number, or as "N" when null, rather than as a name.
                    Append(sb, (int?) featureFlags.OnlineOnlyFilesHydrationStrategy);
                    break;
                case IFeatureFlags.FeatureFlag.IExplorerCommandContextMenus:
                    Append(sb, featureFlags.IExplorerCommandContextMenus);
                    break;
                case IFeatureFlags.FeatureFlag.FosEnableXrefDumper:
                    Append(sb, featureFlags.FosEnableXrefDumper);
                    break;
                case IFeatureFlags.FeatureFlag.DebugOnlyUseTcpBindingForDcApiForUpdatingProxies:
                    Append(sb, featureFlags.DebugOnlyUseTcpBindingForDcApiForUpdatingProxies);
                    break;
                case IFeatureFlags.FeatureFlag.ViewDownload:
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
                // Any flag without a case above ends up here, so adding a member to
                // IFeatureFlags.FeatureFlag without a case here makes CreateCustomDimensionValue
                // throw whenever that flag is requested.
                default:
                    throw new System.NotImplementedException(string.Format(
                        "Feature flag conversion for {0} is not implemented.", featureFlag));
            }
        }

        /// <summary>
        /// Returns the short code that identifies a flag in the output string. Each code shown is
        /// distinct and contains neither ';' nor '=', so the string can be split back into pairs
        /// without ambiguity. Changing a code changes the text emitted for that flag.
        /// </summary>
        private static string GetFeatureFlagAbbreviatedName(IFeatureFlags.FeatureFlag featureFlag)
        {
            switch (featureFlag)
            {
                // Each code comes from this table and not from the flag's name. For example,
                // DataPanel is emitted as "DataExplorer" and SkipAutoViewableOnUpload as
                // "SkipGenView", so search the output by these codes.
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
                case IFeatureFlags.FeatureFlag.FilterDriverWorkspaceProtection:
                    return "FiltWrkProt";
                case IFeatureFlags.FeatureFlag.FilterDriverImplicitLocking:
                    return "FiltImpLock";
                case IFeatureFlags.FeatureFlag.AddInProcessStartupTimeoutInSeconds:
                    return "AddInStart";
                case IFeatureFlags.FeatureFlag.AddInProcessStartRetryCount:
                    return "AddInRetry";
                case IFeatureFlags.FeatureFlag.TrackAnalyticsToAdp:
                    return "AnalyticsToAdp";
                case IFeatureFlags.FeatureFlag.TrackAnalyticsToGoogle:
                    return "AnalyticsToGoogle";
                case IFeatureFlags.FeatureFlag.ShellContextMenus:
                    return "ShellCtxMenu";
                case IFeatureFlags.FeatureFlag.StructuredStorageContentsChangedCheck:
                    return "StructStrgContChgChk";
                case IFeatureFlags.FeatureFlag.AutoMigrateToRocksDB:
                    return "Mig2Rox";
                case IFeatureFlags.FeatureFlag.ImplicitLockingRules:
                    return "ImplLockingRules";
                case IFeatureFlags.FeatureFlag.UseScanning:
                    return "UseScan";
                case IFeatureFlags.FeatureFlag.StartupUnsyncScan:
                    return "StrtUnsyncScn";
                case IFeatureFlags.FeatureFlag.SkipAutoViewableOnUpload:
                    return "SkipGenView";
                case IFeatureFlags.FeatureFlag.BypassIdsdkShutdown:
                    return "BypassIdsdk";
                case IFeatureFlags.FeatureFlag.ScanningRestrictsRemoteToLocal:
                    return "ScnNoRemote";
                case IFeatureFlags.FeatureFlag.ISONamingStandardEnabled:
                    return "NamingStandard";
                case IFeatureFlags.FeatureFlag.UseHydrationManager:
                    return "UseHydMgr";
                case IFeatureFlags.FeatureFlag.HydrationManagerWorkerCount:
                    return "HydMgrWrkrCount";
                case IFeatureFlags.FeatureFlag.UploadWizardVersion2:
                    return "UploadWizV2";
                case IFeatureFlags.FeatureFlag.EnableAlternateDataStreamStartupTest:
                    return "EnADSStrtupTst";
                case IFeatureFlags.FeatureFlag.SkipScansFromDcActivity:
                    return "SkipScnDCAct";
                case IFeatureFlags.FeatureFlag.DataPanel:
                    return "DataExplorer";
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
                case IFeatureFlags.FeatureFlag.OnlineOnlyFilesHydrationStrategy:
                    return "HydrStgy";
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
                case IFeatureFlags.FeatureFlag.UseDriveLevelFileSystemWatcher:
                    return "UseDrvLvlFSW";
                case IFeatureFlags.FeatureFlag.AggressiveCheckForDuplicateNamesLevel:
                    return "AggChkDupNamesLvl";
                // A flag without an abbreviation throws here before its value is read. A new flag
                // therefore needs a case here as well as in AppendFlagAndValue.
                default:
                    throw new System.NotImplementedException(string.Format(
                        "Feature flag abbreviation not specified for {0}.", featureFlag));
            }
        }

        /// <summary>
        /// Creates custom dimension value for the list of provided feature flags.
        /// </summary>
        /// <param name="featureFlags">The feature flags.</param>
        /// <param name="flagList">The feature flag list to format following the format:
        /// FFName1=Value;FFName2=Value;FFName3=Value</param>
        /// <seealso cref="IFeatureFlagToAnalyticsConverter.CreateCustomDimensionValue(IFeatureFlags, IEnumerable{IFeatureFlags.FeatureFlag})"/>
        public string CreateCustomDimensionValue(IFeatureFlags featureFlags, IEnumerable<IFeatureFlags.FeatureFlag> flagList)
        {
            // Only flagList is guarded. featureFlags is first read inside AppendFlagAndValue when
            // a property is accessed, so an empty flagList returns an empty string even if
            // featureFlags is null. A non-empty list with a null featureFlags fails with
            // NullReferenceException after the first abbreviation is written.
            Autodesk.Extensions.Check.IsNotNull(flagList, nameof(flagList));

            // A new builder is created on each call, so the delimiter check in AppendFlagAndValue
            // starts from an empty builder every time.
            StringBuilder sb = new StringBuilder();

            // Removes repeated flags so that each code appears at most once; for example, the
            // input [B, A, B] becomes [B, A]. Copying to a List is required because Sort is
            // defined on List<T>.
            var distinctFlags = flagList.Distinct().ToList();
            // Sorts the flags by the enum's underlying numeric values, so the output order does
            // not depend on the order the caller used. For example, if A is declared before B,
            // both [B, A] and [A, B] give "CodeA=...;CodeB=...". Equal flag sets with equal values
            // therefore produce identical strings.
            distinctFlags.Sort();
            // Each pair is appended to the same builder in sorted order. An exception from an
            // unmapped flag propagates out of this method, so the caller never receives a partly
            // built string.
            foreach (var featureFlag in distinctFlags)
            {
                AppendFlagAndValue(featureFlags, sb, featureFlag);
            }

            // Returns an empty string when flagList is empty. Otherwise it returns the joined
            // pairs with no trailing delimiter.
            return sb.ToString();
        }
    }
}
