/*
 * Collects analytics for one workspace scan: an id, start time, scan type, root and target paths,
 * counts, outcome, any exception, and timestamps keyed by markers recorded along the way.
 */
using System;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.Interfaces;

public interface IWorkspaceScannerAnalyticsData
{
    /// <summary>
    /// Unknown is 0, the enum's default value, so a ScanType that was never set reads as Unknown.
    /// </summary>
    public enum WorkspaceScanType
    {
        Unknown = 0,
        Full = 1,
        Partial = 2,
        Troubleshooting = 3,
    }

    /// <summary>
    /// Explicit values 0 to 9 keep each marker's number fixed; RecordTimeStamp takes a marker, and
    /// TimeStamps maps each recorded marker to a DateTime.
    /// </summary>
    public enum TimeStampMarkers
    {
        Start = 0,
        ReadTreesDbLock = 1,
        ReadTrees = 2,
        Workspace = 3,
        Computation = 4,
        ConsistencyDbLock = 5,
        ConvertCurrency = 6,
        CompareEnd = 7,
        RepairBegin = 8,
        RepairEnd = 9,
    }

    void RecordTimeStamp(TimeStampMarkers marker);


    System.Collections.Generic.IReadOnlyDictionary<TimeStampMarkers, DateTime> TimeStamps { get; }

    DateTime UtcStartTime { get; }

    Guid ScanId { get; }

    bool Success { get; set; }

    Exception? Exception { get; set; }

    string? ActivityInterruptPath { get; set; }

    WorkspaceScanType ScanType { get; set; }

    FileSystemPath? ProjectRootPath { get; set; }

    FileSystemPath? TargetScanPath { get; set; }

    string? DiagnosticMessage { get; set; }

    int? HintPathCount { get; set; }

    long? FileCount { get; set; }

    long? FolderCount { get; set; }
}
