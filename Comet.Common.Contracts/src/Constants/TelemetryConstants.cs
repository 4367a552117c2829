namespace Comet.Common.Contracts.Constants
{
    /// <summary>
    ///  Keys that will be used to initialize any new metric API.
    ///  Add as static readonly key-value pairs to streamline all logs.
    /// </summary>
    public static class TelemetryMetricDimensionKeys
    {
        /// <summary>
        /// Name of test scenario
        /// </summary>
        public const string TestName = "test.name";

        /// <summary>
        /// Trace Id associated to a run. Useful filtering and correlating data.
        /// </summary>
        public const string TraceId = "trace.id";

        /// <summary>
        /// Desktop Connector git commit.
        /// </summary>
        public const string GitCommitFull = "git.commit.full";
    }

    /// <summary>
    ///  Metric names that will be used during observability of features.
    ///  Every new metric is expected to be associated with a new metric name.
    /// </summary>
    public static class TelemetryMetricNames
    {
        /// <summary>
        /// Metric name is based on the new semantic convention.
        /// Example: {RepositoryName}.{ExecutableName}.{Event/Component/Metric}
        /// </summary>
        public const string PerformanceMeter = "Comet.Tray.PerformanceMetrics";

        /// <summary>
        /// Name of test duration metric offered with numeric overload.
        /// </summary>
        public const string PerformanceTestDuration = "desktop_connector.performance_test.duration";
    }

    /// <summary>
    ///  Common keys across all events collected by the new telemetry service
    /// </summary>
    public static class TelemetryPropertyKeys
    {
        #region Common

        /// <summary>
        /// Path of the subscription.
        /// </summary>
        public const string SubscriptionPath = "subscription.path";

        /// <summary>
        /// Name of the job being processsed.
        /// </summary>
        public const string JobTitle = "job.title";

        /// <summary>
        /// State of the job being processesed.
        /// </summary>
        public const string JobState = "job.state";

        /// <summary>
        /// Total number of files in transfer.
        /// </summary>
        public const string FileCount = "file.count";

        /// <summary>
        /// File path of a folder/file on disk.
        /// </summary>
        public const string FilePath = "file.path";

        /// <summary>
        /// Local disk drive type, such as fixed, or network-mapped drive.
        /// </summary>
        public const string DriveType = "drive.type";

        /// <summary>
        /// Duration of time in milliseconds scan finalizers have been waiting after scan completes.
        /// </summary>
        public const string ScanWaitDurationMs = "scan.wait_duration_ms";

        /// <summary>
        /// Name of the project
        /// </summary>
        public const string ProjectName = "project.name";

        #endregion
    }

    /// <summary>
    ///  Keys that are reserved and must not be used by custom telemetry client properties.
    /// </summary>
    public static class TelemetryReservedPropertyKeys
    {
        #region Log

        /// <summary>
        /// Kind of network operation, i.e. download or upload
        /// </summary>
        public const string SpanKind = "span.kind";
        #endregion
    }
}
