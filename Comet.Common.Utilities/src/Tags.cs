using System.Collections.Generic;

namespace Comet.Common.Utilities
{
    /// <summary>
    /// These strings are what log searches and groupings match on. Renaming one separates new logs
    /// from older ones under the old text.
    /// </summary>
    public static class Tags
    {
        /// <summary>
        /// Tags support in tracing using familiar hashtag-based syntax.
        /// Please note descriptions provided are simply what SDE uses to search and group logs.
        /// </summary>

        public static string[] Adp => new[] { "ADP" }; // Autodesk Desktop Platform related calls

        /// <summary>
        /// Each getter builds a new one-element array on every call, so a caller that changes its
        /// copy affects no other caller.
        /// </summary>
        public static string[] ApplicationMonitor => new[] { "ApplicationMonitor" };

        public static string[] GoogleAnalytics => new[] { "GoogleAnalytics" };

        public static string[] CloudConfiguration => new[] { "CloudConfiguration" };

        public static string[] Commands => new[] { "Commands" };

        public static string[] ComponentLifecycle
            => new[] { "ComponentLifecycle" }; // Component startup and stop info

        public static string[] Configuration => new[] { "Configuration" };

        public static string[] ConnectivityManager => new[] { "ConnectivityManager" };

        public static string[] CoreProvider => new[] { "CoreProvider" }; // Core functions

        public static string[] DataSourceHost => new[] { "DataSourceHost" }; // DataSourceHost events

        public static string[] DataSourceManager => new[] { "DataSourceManager" }; // Data source manager

        public static string[] DesktopConnectorServices => new[] { "DesktopConnectorServices" };

        public static string[] Diagnostics => new[] { "Diagnostics" }; // Diagnostics data collection

        public static string[] DriveConfiguration => new[] { "DriveConfiguration" };

        public static string[] EventLog => new[] { "EventLog" }; // Events log update

        public static string[] ExecutionContextCache => new[] { "ExecutionContextCache" };

        public static string[] Fos => new[] { "FOS" }; // Relates to feature or optional special scenario

        public static string[] HomeScreen => new[] { "HomeScreen" };

        public static string[] Initialization
            => new[] { "Initialization" }; // Connector initialization

        public static string[] Io => new[] { "IO" };

        public static string[] PendingTasks => new[] { "PendingTasks" }; // Pending tasks

        public static string[] ShellDatasourceService => new[] { "ShellDatasourceService" }; // Shell data source service

        public static string[] ShellNamespace => new[] { "ShellNamespace" };

        public static string[] ShellNotifications => new[] { "ShellNotifications" };

        public static string[] Sso
            => new[] { "SSO" }; // Single sign-on (SSO) module (e.g., to Adlm, Big Data Services, etc.) 

        public static string[] Updater => new[] { "Updater" }; // 'LDA Updater'

        public static string[] Ux => new[] { "UX" }; // For logging UX-related info

        public static string[] WorkspaceMonitor => new[] { "WorkspaceMonitor" }; // Workspace monitor

        public static string[] PerformanceReport => new[] { "PerformanceReport" }; // For performance report

        public static string[] PerformanceData => new[] { "PerformanceData" }; // For performance data collection

        public static string[] FeatureFlags => new[] { "FeatureFlags" }; // For feature flag related logs

        /// <summary>
        /// The tag text contains a space, unlike the property name. Searches must use the text
        /// exactly as written here.
        /// </summary>
        public static string[] WorkspaceManager => new[] { "Workspace manager" }; // For workspace manager

        public static string[] Migration => new[] { "Migration" }; // For connector migration   
        
        public static string[] Exception => new[] { "Exception" }; // For exception reporting

        public static string[] ApiBackwardCompatibility => new[] { "APIBackwardCompatibility" }; // For API backward compatibility
                 
        public static string[] InternalApi => new[] { "InternalAPI" }; // For demo handler

        public static string[] JobProcessor => new[] { "JobProcessor" }; // For job processor
        
        public static string[] Locks => new[] { "Locks" }; // For locking of the file or folder
        
        public static string[] Telemetry => new[] { "Telemetry" }; // For the telemetry debugging
        
        public static string[] DeleteNotifications => new[] { "DeleteNotifications" }; // For handling deleting notifications

        public static string[] Permissions => new[] { "Permissions" }; // For handling permissions

        /// <summary>
        /// Unlike the other tags, this array is created once and shared by every caller. It is
        /// exposed only as IEnumerable rather than as an array.
        /// </summary>
        public static IEnumerable<string> FileSystemNotifications { get; } = new[] { "FileSystemNotifications" }; // For file system notifications
    }
}
