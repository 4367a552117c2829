/*
 * Links local file system activity to the remote store. The queue methods accept create, update,
 * move and delete requests for files and folders and return nothing, so their outcome is not seen
 * at the call. Other members scan a workspace and apply the result, take and release file locks,
 * and look up locally tracked item information. They also download content into a caller's stream,
 * resolve items by permanent or server id, and create remote folders directly. Events report local
 * file updates and lock results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Comet.Common.Contracts.Currency;
using Comet.Common.Contracts.FileSystem.Common;
using Comet.Common.Contracts.FileSystem.Remote;
using Comet.Common.Contracts.FileSystem.Virtual.Notifications;
using Comet.Common.Contracts.FileSystem.Virtual.WorkspaceScan;
using Autodesk.Common.IO;
using Comet.Common.Contracts.Interfaces;
using ExecutionContext = Comet.Common.Contracts.FileSystem.Common.ExecutionContext;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IVirtualFileSystemDispatcher
    {
        event EventHandler<FileEventArgs> FileUpdatedLocally;
        event EventHandler<LockObtainedEventArgs> LockObtained;
        event EventHandler<LockFailureEventArgs> LockFailed;

        /// <summary>
        /// The queue methods are void, so a caller gets no result or failure from the call itself.
        /// </summary>
        void QueueCreateFile(ExecutionContext executionContext, FilePath filePath, IFileSystemId fileId);
        void QueueUpdateFile(ExecutionContext executionContext, FilePath filePath);
        void QueueMoveFileTo(ExecutionContext executionContext, FilePath sourceFilePath, FilePath targetFilePath);
        void QueueMoveFolderTo(ExecutionContext executionContext, FolderPath sourceFolderPath, FolderPath targetFolderPath);
        /// <summary>
        /// Delete requests take no ExecutionContext, unlike the create, update and move requests.
        /// </summary>
        void QueueDeleteFile(FilePath filePath);
        void QueueDeleteFolder(FolderPath folderPath);
        void QueueCreateFolder(ExecutionContext executionContext, FolderPath parentFolder, FileSystemName folderName, IFileSystemId fileId);

        /// <summary>
        /// Only a path is passed; the caller does not choose between download and free.
        /// </summary>
        void QueueCheckFileStatusAndDownloadOrFree(FilePath filePath);

        Task<IWorkspaceScanResult> ScanWorkspaceAsync(ExecutionContext executionContext, ScanSource scanSource, FolderPath folderPath, IPathsRequiringScanTracker pathsRequiringScanTracker, CancellationToken cancellationToken);

        /// <summary>
        /// Takes the IWorkspaceScanResult that ScanWorkspaceAsync returns, along with a folder path
        /// and a tracker of the same types.
        /// </summary>
        Task ApplyWorkspaceScanResultAsync(ExecutionContext executionContext, FolderPath folderPath, IPathsRequiringScanTracker pathsRequiringScanTracker, IWorkspaceScanResult workspaceScanResult);
        /// <summary>
        /// isImplicit defaults to false, and the result is lock information rather than a success
        /// flag.
        /// </summary>
        Task<IFileLockInformation> LockFileAsync(ExecutionContext executionContext, FilePath filePath, CancellationToken ct, bool isImplicit = false);
        Task<IFileLockInformation> UnlockFileAsync(ExecutionContext executionContext, FilePath filePath, CancellationToken ct, bool isImplicit = false);
        /// <summary>
        /// Synchronous, unlike LockFileAsync and UnlockFileAsync.
        /// </summary>
        IFileLockInformation TryGetServerLockInformation(FilePath filePath);
        IFileSystemObjectInformation GetLocallyTrackedFileInfo(IFileSystemPath filePath);
        /// <summary>
        /// This overload also hands back a longFilePath through an out parameter.
        /// </summary>
        IFileSystemObjectInformation GetLocallyTrackedFileInfo(FileSystemPath filePath, out FileSystemPath longFilePath);
        /// <summary>
        /// Batch form keyed by FileSystemPath.
        /// </summary>
        IDictionary<FileSystemPath, IFileSystemObjectExtendedInformation> GetLocallyTrackedFileExtendedInfo(IEnumerable<FileSystemPath> filePaths);
        bool CheckIfLocalItemIsUnchanged(ExecutionContext executionContext, FileSystemPath path);
        Task DownloadAsync(ExecutionContext executionContext, FilePath filePath, Stream outputStream, CancellationToken ct);
        /// <summary>
        /// Overload that takes an explicit FileSystemId; both overloads write into outputStream.
        /// </summary>
        Task DownloadAsync(ExecutionContext executionContext, FilePath filePath, FileSystemId fileSystemId, Stream outputStream, CancellationToken ct);
        Task<IReadOnlyDictionary<string, IFileSystemObjectInformation>> GetItemsByPermanentIdsAsync(IEnumerable<string> ids, CancellationToken ct);
        IReadOnlyDictionary<FileSystemPath, string> GetPermanentIdsForItems(IEnumerable<FileSystemPath> items);
        IFileSystemObjectInformation GetItemByServerId(string serverId);
        Task<IEnumerable<IReferencedItemInfoResult>> GetReferencedItemsAsync(FilePath filePath, CancellationToken ct);
        Task<IFileSystemObjectInformation> GetItemFromDataAsync(string data);
        /// <summary>
        /// Awaitable and returns the created folder's information, unlike QueueCreateFolder, which
        /// returns nothing.
        /// </summary>
        Task<IFileSystemObjectInformation> CreateRemoteFolderAsync(FolderPath parentFolder, FileSystemName folderName, CancellationToken ct);
        /// <summary>
        /// Returns the subscription folder as a FolderRelativePath.
        /// </summary>
        FolderRelativePath GetSubscriptionFolderPath(FileSystemPath targetPath);
        void OnFileOpened(FilePath filePath);
        bool ShouldAllowMove(IFileSystemPath fullPath);
        string GetAppHandlerUri(FileSystemPath fullFilePath);
    }
}
