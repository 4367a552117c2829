/*
 * Records the folder paths that had a full scan, answers that query, and clears records by
 * relative path, by full path, under a root, or all at once.
 */
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.Interfaces;

public interface IScannedProjectCache
{
    void RecordFullScanForPath(FolderPath path);

    void ClearRecordForPartialPath(FolderRelativePath partialPath);

    void ClearRecordForFullPath(FolderPath path);

    int ClearRecordsUnderPath(FolderPath rootPath);

    bool HadFullScanForPath(FolderPath path);

    void ClearAllRecords();
}
