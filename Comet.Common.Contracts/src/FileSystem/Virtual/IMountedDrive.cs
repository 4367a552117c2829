/*
 * Extends the read-only drive view with operations that change state. These cover the lifecycle
 * calls to initialize, start, stop and unmount, pausing, and downloading a file into a caller's
 * stream. They also create folders, delete and translate items, and scan a workspace so the scan
 * result can be applied.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Comet.Common.Contracts.Currency;
using Comet.Common.Contracts.FileSystem.Common;
using Comet.Common.Contracts.FileSystem.Remote;
using Autodesk.Common.IO;
using Comet.Common.Contracts.FileSystem.Virtual.WorkspaceScan;
using Comet.Common.Contracts.Interfaces;
using ExecutionContext = Comet.Common.Contracts.FileSystem.Common.ExecutionContext;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IMountedDrive : IReadOnlyMountedDrive
    {
        Task InitializeAsync();
        Task StartAsync();
        Task StopAsync();
        Task UnMountAsync();
        /// <summary>
        /// Returns an IDisposable handle instead of offering a matching resume method.
        /// </summary>
        IDisposable PauseDrive();
        /// <summary>
        /// Content is written to the supplied outputStream and is not returned.
        /// </summary>
        Task DownloadAsync(ExecutionContext executionContext, FilePath filePath, FileSystemId fileSystemId, Stream outputStream, CancellationToken ct);
        Task<IFileSystemObjectExtendedInformation> GetOrCreateFolderAsync(FolderRelativePath parentFolder, FolderRelativePath folderPath, CancellationToken ct);
        void DeleteItems(IEnumerable<FileSystemPath> items);
        IEnumerable<TranslationResult> TranslateItems(IEnumerable<TranslationItem> items);
        void OnFileOpened(FilePath filePath);
        Task<IWorkspaceScanResult> ScanWorkspaceAsync(ScanSource scanSource, FolderPath subscriptionPath, IPathsRequiringScanTracker pathsRequiringScanTracker, CancellationToken cancellationToken);
        /// <summary>
        /// Takes the IWorkspaceScanResult that ScanWorkspaceAsync returns, along with the same
        /// kinds of subscription path and tracker.
        /// </summary>
        Task ApplyWorkspaceScanResultAsync(FolderPath subscriptionPath, IPathsRequiringScanTracker pathsRequiringScanTracker, IWorkspaceScanResult workspaceScanResult);
    }
}
