/*
 * Holds the fallback value of every feature flag, for use when a flag has not been turned on or
 * fetched remotely, together with default file-exclusion and implicit-locking tables. Flags are
 * static get-only properties, so GetFeatureFlagDefault can look one up by its property name
 * through reflection and cast the boxed result to the caller's type. The two dictionaries are
 * built once, when the type is first initialised, and are then shared by every caller. Both
 * dictionaries match keys case-insensitively.
 */
using System.Collections.Generic;
using System.Reflection;
using Autodesk.Common.Exceptions;

namespace Comet.Common.Utilities.FeatureFlags
{
    /// <summary>
    /// Contains the default values for feature flags that have not been turned on or retrieved remotely.
    /// </summary>
    public static class FeatureFlagDefaults
    {
        /// <summary>
        /// Numeric flags are nullable and return default, which is null, so callers can tell "no
        /// default configured" apart from a real number such as zero.
        /// </summary>
        public static int? S3ConfiguredUploadChunkSize => default;
        public static int? S3ConfiguredDownloadChunkSize => default;
        public static int? S3ConfiguredUploadTimeout => default;
        public static int? S3ConfiguredDownloadTimeout => default;
        public static int? S3ConfiguredRetries => default;

        public static int? SyncApiHighPriorityPollingInterval => default;
        public static int? SyncApiNonPriorityPollingInterval => default;
        public static int? SyncApiIdlePollingInterval => default;
        public static int? SyncApiProjectActivityPriorityThresholdMinutes => default;

        /// <summary>
        /// Boolean flags all default to false, so each feature stays off unless a value is supplied
        /// elsewhere.
        /// </summary>
        public static bool EnableProjectSelectionWithSearch => false;
        public static bool EnableProjectImportOnFirstStart => false;

        public static bool DeleteConfirmation => false;
        public static int? DeleteConfirmationFileThreshold => default;

        public static int? ProjectSubscriptionLimit => default;

        public static int? SyncApiPollingMaxHighPriority => default;
        public static int? JobParallelism => default;
        public static int? AddInProcessStartupTimeoutInSeconds => default;
        public static int? AddInProcessStartRetryCount => default;

        public static bool TrackAnalyticsToAdp => false;
        public static bool ShellContextMenus => false;
        public static bool UseScanning => false;
        public static bool ISONamingStandardEnabled => false;
        public static int? HydrationManagerWorkerCount => default;
        public static bool EnableAlternateDataStreamStartupTest => false;
        public static bool SkipScansFromDcActivity => false;
        public static bool DragDropCommandsEnabled => false;

        public static bool AllowSyncRootReregistration => false;
        public static int? DownloadPipeSize => default;

        public static int? CFApiTransferBufferSize => default;

        public static int? SignedUrlExpiryBufferSeconds => default;

        public static bool EnableMcp => false;

        public static bool ShowHomeScreenOnJobFailure => false;

        public static bool IExplorerCommandContextMenus => false;

        public static bool FosEnableXrefDumper => false;

        public static bool DebugOnlyUseTcpBindingForDcApiForUpdatingProxies => false;

        public static bool ViewDownload => false;

        public static bool EnablePublicApi => false;
        public static bool L2FSDocs => false;
        
        public static int? ScanningBulkChangesMigrateThreshold => default;

        public static bool UseDriveLevelFileSystemWatcher => false;
        public static int? AggressiveCheckForDuplicateNamesLevel => default;
        
        public static bool UseRollingLogs => false;
        public static int? RollingLogsFileSizeLimitMegabytes => default;
        public static int? RollingLogsFileCountLimit => default;
        public static bool ImplicitLockPersistence => false;
        public static bool InventorImplicitLocking => false;

        public static bool ClearInSyncOnFileModify => false;

        public static bool ActivityLog => false;
        public static int? ActivityLogRetentionDays => default;
        public static int? ActivityLogMaxSizeMb => default;

        public static int? PermissionsSyncIntervalSeconds => default;

        public static bool UseUdaDetailsPanel => false;
        public static bool NamingStandardV2 => false;
        public static bool EnableActivityServiceLogging => false;



        /// <summary>
        /// Returns the default value of the given feature flag.
        /// </summary>
        /// <param name="iFeatureFlagPropertyName">The name of the feature flag</param>
        /// <returns>The default value of the feature flag.</returns>
        public static T GetFeatureFlagDefault<T>(string iFeatureFlagPropertyName)
        {
            // GetProperty with no binding flags finds only public properties and matches the name
            // case-sensitively, so "usescanning" finds nothing while "UseScanning" does.
            var propertyInfo = _featureFlagDefaultType.GetProperty(iFeatureFlagPropertyName);
            // A name that matches no public property leaves propertyInfo null, and that result is
            // handed to ExceptionUtils here before anything is read from it.
            ExceptionUtils.GetNonNullOrThrow(propertyInfo, nameof(propertyInfo), nameof(GetFeatureFlagDefault));
            // GetValue(null) works because every property here is static. The cast must fit the
            // boxed value exactly. For example, GetFeatureFlagDefault<bool>("UseScanning") returns
            // false and GetFeatureFlagDefault<int?>("JobParallelism") returns null. Asking for int
            // on a null int? default throws NullReferenceException, and asking for long on an int
            // value throws InvalidCastException.
            return (T)propertyInfo.GetValue(null);
        }

        // hack: because this class will only ever contain static properties
        private static readonly System.Type _featureFlagDefaultType = typeof(FeatureFlagDefaults);

        /// <summary>
        /// The table is built once by CreateDefaultExclusionList and then handed out as a read-only
        /// view. The arrays inside it are only exposed as IEnumerable.
        /// </summary>
        public static IReadOnlyDictionary<string, IEnumerable<string>> ExcludedFileExtensionsLists { get; } = CreateDefaultExclusionList();

        private static IReadOnlyDictionary<string, IEnumerable<string>> CreateDefaultExclusionList()
        {
            // Keys compare with OrdinalIgnoreCase, so a lookup of "bannedregex" finds the
            // "BannedRegex" entry. The ignore-case rule covers only the keys, not the strings
            // stored in the arrays.
            var extensionsExclusionLists = new Dictionary<string, IEnumerable<string>>(System.StringComparer.OrdinalIgnoreCase);
            // Entries in this list carry their leading dot and include compound endings such as
            // ".tmp.hdf" and ".bak.lfx". Assigning through the indexer means a repeated key would
            // silently replace the earlier list.
            extensionsExclusionLists["BannedExtensions"] = new[] { ".vsd~", ".dce", ".dwk", ".dwl", ".dwl2", ".ac$", ".ds$", ".sv$", "._ls", ".lck",
                ".rws", ".slog", ".3dmbak", ".tmp", ".tmp.hdf", ".bak", ".bakx", ".bak1", ".backup", ".xlk", ".~yn",
                ".~tmp", ".htm", ".html", ".bk", ".PrestoRecover", ".PrestoBackup", ".sqlite-wal", ".sqlite-shm", ".idlk", ".laccdb", ".ldb", ".l$t", ".l$o", ".temp", ".ade", ".adp", ".app",
                ".asp", ".bas", ".bat", ".cbk", ".cer", ".chm", ".class", ".cmd", ".com", ".command", ".cpl", ".crt", ".csh",
                ".dwgbak", ".exe", ".FCBak", ".fxp", ".hex", ".hlp", ".hqx", ".hta", ".inf", ".ini", ".ins", ".isp", ".its", ".jar",
                ".job", ".js", ".jse", ".ksh", ".lnk", ".lzh", ".mad", ".maf", ".mag", ".mam", ".maq", ".mar", ".mas", ".mat", ".mau", ".mav",
                ".maw", ".mda", ".mde", ".mdt", ".mdw", ".mdz", ".msc", ".msi", ".msp", ".mst", ".ocx", ".ops", ".pcd", ".pkg", ".pif", ".prf",
                ".prg", ".ps1", ".pst", ".reg", ".scf", ".scr", ".sct", ".sea", ".sh", ".shb", ".shs", ".skb", ".svg", ".url", ".vb", ".vbe", ".vbs",
                ".vsmacros", ".vss", ".vst", ".vsw", ".webloc", ".ws", ".wsc", ".wsf", ".wsh", ".zlo", ".zoo", ".lock", ".crdownload", ".save",
                ".$$$", ".~afr", ".rap", ".tmi", ".axmb", ".ppj.old", ".pas.old", ".bak.lfx" };
            // Unlike BannedExtensions, the entries in these two lists carry no leading dot.
            extensionsExclusionLists["BannedExtensionsWithTildes"] = new[] { "nwc", "nwd", "nwf", "vce" };
            extensionsExclusionLists["BannedExtensionsWithTrailingNumbers"] = new[] { "bk" };
            // The patterns are anchored to the end of the name. "~$report.docx" matches the first
            // pattern. "part.0001.ipt" matches the second, but "part.001.ipt" does not, because
            // exactly four digits are required there. "model.20240.rvt" matches the third, which
            // needs four or more digits. The last pattern needs exactly eight hex digits after
            // ".ai.bak".
            extensionsExclusionLists["BannedRegex"] = new[] { @"^~\$.*\.(doc|docx|smc)$", @"\.\d{4}\.(ipt|iam|dwg|idw|ipn)$", @"\.\d{4,}\.(rvt|rfa|rte)$", @"\.ai\.bak[a-fA-F0-9]{8}$" };

            return extensionsExclusionLists;
        }

        /// <summary>
        /// Keys are extensions with a leading dot and match in any case, so ".PDF" finds the ".pdf"
        /// entry. Each value lists executable names. Because this uses a collection initializer,
        /// which calls Add, a duplicate key would throw while the type initialises.
        /// </summary>
        public static IReadOnlyDictionary<string, IEnumerable<string>> ImplicitLockingRules { get; } = new Dictionary<string, IEnumerable<string>>(System.StringComparer.OrdinalIgnoreCase)
            {
                { ".pdf", new string[] { "acrobat.exe", "Revu.exe", "FoxitPDFEditor.exe", "NitroPDF.exe", "PDFXEdit.exe" } },
                { ".pptx", new string[] { "powerpnt.exe" } },
                { ".ppt", new string[] { "powerpnt.exe" } },
                { ".skp", new string[] { "sketchup.exe" } },
                { ".3dm", new string[] { "Rhino.exe" } },
                { ".dgnsi", new string[] { "microstation.exe", "openraildesigner.exe", "openroadsdesigner.exe", "opensitedesigner.exe", "ustation.exe" } },
                { ".indd", new string[] { "InDesign.exe" } },
                { ".dgnws", new string[] { "microstation.exe", "openraildesigner.exe", "openroadsdesigner.exe", "opensitedesigner.exe", "ustation.exe" } },
                { ".dgn", new string[] { "microstation.exe", "openraildesigner.exe", "openroadsdesigner.exe", "opensitedesigner.exe", "ustation.exe" } }
            };
    }
}
