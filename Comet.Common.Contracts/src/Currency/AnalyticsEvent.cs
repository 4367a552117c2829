/*
 * Models one analytics event as a category, action, label and numeric value, plus dictionaries of
 * custom dimensions and metrics keyed by the enums below. The constructor validates category and
 * action, turns a null label into an empty string, and seeds the OS description dimension on every
 * event from a value read once for the type. AnalyticsConstants groups predefined category, action
 * and source strings for callers to pass in. The two enums fix the numeric keys used for
 * dimensions and metrics.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Comet.Common.Contracts.Currency
{
    /// <summary>
    ///     Represents the info for a single analytics event
    /// </summary>
    public class AnalyticsEvent
    {
        /// <summary>
        /// Shorthand for an event with no numeric value; it delegates with value 0.
        /// </summary>
        public AnalyticsEvent(string category, string action, string label) : this(category, action, label, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException when category or action is null or empty, so both are
        /// mandatory on every event.
        /// </summary>
        public AnalyticsEvent(string category, string action, string label, long value)
        {
            if (string.IsNullOrEmpty(category)) throw new ArgumentNullException(nameof(category));
            if (string.IsNullOrEmpty(action)) throw new ArgumentNullException(nameof(action));
            // The label is normalized rather than rejected, so Label is never null and an omitted
            // label reads as an empty string.
            if (label == null) label = string.Empty;

            Category = category;
            Action = action;
            Label = label;
            Value = value;
            // Events start as interactive; callers set NonInteractiveEvent afterwards when needed.
            NonInteractiveEvent = false;
            // Both dictionaries are created per event, so entries added by one caller never leak
            // into another event.
            CustomDimensions = new Dictionary<AnalyticsCustomDimensions, string>();
            CustomMetrics = new Dictionary<AnalyticsCustomMetrics, long>();

            // Every event starts with exactly one dimension, OSDescription, taken from the cached
            // static field; a caller can overwrite it through the indexer without an exception.
            CustomDimensions[AnalyticsCustomDimensions.OSDescription] = oSDescription;
        }

        /// <summary>
        ///     Gets the Category for this event
        /// </summary>
        public string Category { get; }

        /// <summary>
        ///     Gets the Action for the event
        /// </summary>
        public string Action { get; }

        /// <summary>
        ///     Gets the label for the event
        /// </summary>
        public string Label { get; }

        /// <summary>
        ///     Gets the value for the event
        /// </summary>
        public long Value { get; }

        /// <summary>
        ///     Gets or sets a value indicating whether the event is non-interactive.
        /// </summary>
        public bool NonInteractiveEvent { get; set; }

        /// <summary>
        ///     Gets the list of custom dimensions for this event
        /// </summary>
        public IDictionary<AnalyticsCustomDimensions, string> CustomDimensions { get; }

        /// <summary>
        ///     Gets the list of custom metrics for this event
        /// </summary>
        public IDictionary<AnalyticsCustomMetrics, long> CustomMetrics { get; }

        /// <summary>
        /// Initialized once for the type and trimmed of surrounding whitespace, then reused by each
        /// constructor call instead of querying the runtime per event.
        /// </summary>
        private static string oSDescription = RuntimeInformation.OSDescription.Trim();
    }

    /// <summary>
    ///     Contains category definitions
    /// </summary>
    public static class AnalyticsConstants
    {
        /// <summary>
        ///     A list of predefined categories
        /// </summary>
        public static class Categories
        {
            /// <summary>
            /// Category strings are the values sent with events, so renaming a constant keeps
            /// recorded data the same, while changing a value changes what is recorded.
            /// </summary>
            public const string Exceptions = "Exceptions";
            /// <summary>
            /// The recorded string is not identical to the constant name; anything matching on
            /// categories must use the value as written.
            /// </summary>
            public const string ApplicationLifecycle = "Applicaton Lifecycle";
            public const string FileTransfer = "File Transfer";
            public const string FeatureFlags = "Feature Flags";
            public const string Commands = "Commands";
            public const string ProjectManagement = "Project Management";
            public const string JobProcessor = "Job Processor";
            public const string Shell = "Shell";
            public const string Observability = "Observability";
            public const string ResetUtility = "ResetUtility";
            public const string Troubleshooting = "Troubleshooting";
            public const string NamingStandardsValidator = "NamingStandardsValidator";
            public const string WorkspaceScanner = "WorkspaceScanner";
            public const string UploadWithReferences = "UploadWithReferences";
            public const string UploadWithReferencesForDragDrop = "UploadWithReferencesForDragDrop";
            public const string PerformanceTest = "PerformanceTest";
        }

        /// <summary>
        ///     A list of predefined actions
        /// </summary>
        public static class Events
        {
            /// <summary>
            /// These strings are the predefined actions that pair with a category from Categories.
            /// </summary>
            public const string CommandClicked = "CommandClicked";
            public const string InitialProjectsLoaded = "InitialProjectsLoaded";
            public const string ProjectsChangedRequest = "ProjectsChangedRequest";
            public const string ProjectInitializationStarted = "ProjectInitializationStarted";
            public const string ProjectInitializationSuccess = "ProjectInitializationSuccess";
            public const string ProjectInitializationFailure = "ProjectInitializationFailure";
            public const string ProjectSyncFrequency = "ProjectSyncFrequency";
            public const string ProjectAutoMigrationAttempted = "ProjectAutoMigrationAttempted";
            public const string BulkChangesMigrationAttempted = "BulkChangesMigrationAttempted";
            public const string ForceShellCleanup = "ForceShellCleanup";
            /// <summary>
            /// StartupUnsupportedPathCheck records the string StartupWhitespaceCheck; the constant
            /// name and the value differ.
            /// </summary>
            public const string StartupUnsupportedPathCheck = "StartupWhitespaceCheck";
            public const string ProcessingStoppedWithBlockedJobsRemaining = "ProcessingStoppedWithBlockedJobsRemaining";
            public const string AttentionResponse = "AttentionResponse";
            /// <summary>
            /// These two troubleshooting events record the short values LocalScan and CloudUpdates
            /// rather than their constant names.
            /// </summary>
            public const string TroubleshootingLocalScanIncidents = "LocalScan";
            public const string TroubleshootingCloudUpdatesIncidents = "CloudUpdates";
            public const string WorkspaceScan = "WorkspaceScan";
            public const string TroubleshootingDuplicateIdsEncountered = "DuplicateIdsEncountered";
            /// <summary>
            /// AddToDrive records the value AddFilesToDrive.
            /// </summary>
            public const string AddToDrive = "AddFilesToDrive";
            public const string UploadWithReferencesPreference = "UploadWithReferencesPreference";
            public const string UploadWithReferencesReview = "UploadWithReferencesReview";
            public const string UploadWithReferencesSelect = "UploadWithReferencesSelect";
            public const string UploadWithReferencesLearnMoreClicked = "UploadWithReferencesLearnMoreClicked";
            public const string UploadWithReferencesDragDrop = "UploadWithReferencesDragDrop";
            /// <summary>
            /// The recorded value uses the casing RocksDBCorruptionRecovered and leaves out the
            /// word Store.
            /// </summary>
            public const string RocksDbStoreCorruptionRecovered = "RocksDBCorruptionRecovered";
            public const string PermissionsChanged = "PermissionsChanged";
            public const string ProjectSelectDialogOpened = "ProjectSelectDialogOpened";
            public const string ProjectSelectDialogClosed = "ProjectSelectDialogClosed";
            public const string ProjectSelectSearchUsed = "ProjectSelectSearchUsed";
            public const string ProjectSelectSearchNoResults = "ProjectSelectSearchNoResults";
            public const string ProjectSelectAllClicked = "ProjectSelectAllClicked";
            public const string ProjectDeselectAllClicked = "ProjectDeselectAllClicked";
            public const string ProjectSelectFilterToggled = "ProjectSelectFilterToggled";
            public const string ProjectArchivedDisplayed = "ProjectArchivedDisplayed";
            public const string ProjectUnavailableDisplayed = "ProjectUnavailableDisplayed";
            public const string ProjectArchivedDeselected = "ProjectArchivedDeselected";
            public const string ProjectUnavailableDeselected = "ProjectUnavailableDeselected";
            public const string ProjectSelectionLimitExceeded = "ProjectSelectionLimitExceeded";
            public const string CWMigrationCompleted = "CWMigrationCompleted";
            public const string CWMigrationOutcome = "CWMigrationOutcome";
        }

        /// <summary>
        ///     A list of predefined sources
        /// </summary>
        public static class Sources
        {
            public const string TrayMenu = "TrayMenu";
            public const string HomeScreenMenu = "HomeScreenMenu";
            public const string HomeScreenContextMenu = "HomeScreenContextMenu";
            public const string HomeScreenVignette = "HomeScreenVignette";
            public const string PendingActionsMenu = "PendingActionsMenu";
            public const string HomeScreenToolbar = "HomeScreenToolbar";
        }
    }

    /// <summary>
    /// Values are explicit and start at 1, so each dimension's key stays fixed if members are
    /// reordered; OSDescription (11) is the one the event constructor fills in.
    /// </summary>
    public enum AnalyticsCustomDimensions
    {
        Connector = 1,
        HostApplication = 2,
        ExceptionDetails = 3,
        FileExtension = 4,
        ServiceName = 5,
        URI = 6,
        ErrorCode = 7,
        InternalErrorCode = 8,
        CallStack = 9,
        Status = 10,
        OSDescription = 11,
        Source = 12,
        FeatureFlags = 13,
        FileNameHash = 14,
        CreatedOn = 15,
        FileGuid = 16,
        JobCommandId = 17,
        IsRelatedDataFolderCreated = 18,
        UploadWithReferenceSucceed = 19,
        IsUnsupportedFileIncluded = 20,
        HasMissingReferences = 21,
        HasExcludedFiles = 22,
        UploadWithReferencesPreference = 23,
        AlwaysUploadWithReferenceSetting = 24
    }

    /// <summary>
    /// Explicit values run from 1 to 25; Generic1 to Generic9 take 15 to 23 as unnamed slots for
    /// whatever count a caller assigns.
    /// </summary>
    public enum AnalyticsCustomMetrics
    {
        FileSize = 1,
        NumberOfReferences = 2,
        NumberOfLevels = 3,
        Duration = 4,
        InitialNumberOfFiles = 5,
        TotalNumberOfFiles = 6,
        NumberOfTransferredFiles = 7,
        NumberOfRenamedFiles = 8,
        NumberOfSkippedFiles = 9,
        NumberOfFailures = 10,
        ItemsAdded = 11,
        ItemsRemoved = 12,
        TotalItems = 13,
        TotalNumberOfFolders = 14,
        Generic1 = 15,
        Generic2 = 16,
        Generic3 = 17,
        Generic4 = 18,
        Generic5 = 19,
        Generic6 = 20,
        Generic7 = 21,
        Generic8 = 22,
        Generic9 = 23,
        TotalNumberOfMissingFiles = 24,
        TotalNumberOfUncheckedFiles = 25
    }
}
