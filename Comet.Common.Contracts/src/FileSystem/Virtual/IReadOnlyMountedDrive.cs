/*
 * Read-only view of a mounted drive. It offers lifecycle, lock and download events, its settings
 * and menu helpers, and queries that map drive paths to item information, properties, children,
 * sync statuses and thumbnails. Most path queries take a batch of paths and return a dictionary
 * keyed by path; GetFileSystemInfo is the single-path form. Items can also be found by permanent
 * id, by server id or from a data string.
 */
using System.Collections.Generic;
using Comet.Common.Contracts.Currency;
using Comet.Common.Contracts.FileSystem.Common;
using Comet.Common.Contracts.FileSystem.Remote;
using System;
using Comet.Common.Contracts.FileSystem.Virtual.Notifications;
using System.Threading;
using Autodesk.Common.IO;
using System.Threading.Tasks;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IReadOnlyMountedDrive
    {
        event EventHandler<DriveEventArgs> DriveStarted;
        event EventHandler<DriveEventArgs> DriveDismounted;
        event EventHandler<DriveEventArgs> DriveShutdown;
        event EventHandler<LockObtainedEventArgs> LockObtained;
        event EventHandler<LockFailureEventArgs> LockFailed;
        event EventHandler<FileSystemItemEventArgs> DownloadStarted;
        event EventHandler<FileSystemItemEventArgs> DownloadCompleted;
        event EventHandler<DownloadFailureEventArgs> DownloadFailed;
        IDriveSettings Settings { get; }
        IMenuFacilitator MenuFacilitator { get; }
        IDropMenuFacilitator DropMenuFacilitator { get; }
        /// <summary>
        /// Batch form keyed by FileSystemPath; GetFileSystemExtendedInfos has the same shape but
        /// returns extended information.
        /// </summary>
        IDictionary<FileSystemPath, IFileSystemObjectInformation> GetFileSystemInfos(IEnumerable<FileSystemPath> paths);
        /// <summary>
        /// Takes the IFileSystemPath interface, whereas the batch methods take concrete
        /// FileSystemPath values.
        /// </summary>
        IFileSystemObjectInformation GetFileSystemInfo(IFileSystemPath path);
        IDictionary<FileSystemPath, IFileSystemObjectExtendedInformation> GetFileSystemExtendedInfos(IEnumerable<FileSystemPath> paths);
        /// <summary>
        /// Returns one flat sequence of PropertyValue for all requested paths and property
        /// definition ids, not a dictionary per path.
        /// </summary>
        IEnumerable<PropertyValue> GetProperties(IEnumerable<FileSystemPath> paths, IEnumerable<string> propertyDefinitionIds);
        /// <summary>
        /// The containersOnly flag chooses whether only containers are listed.
        /// </summary>
        IEnumerable<IFileSystemObjectExtendedInformation> GetChildren(FolderPath path, bool containersOnly);
        IEnumerable<IFileSystemItemStatus> GetSyncStatuses(IEnumerable<FileSystemPath> paths);
        Task<IReadOnlyDictionary<string, IFileSystemObjectInformation>> GetItemsByPermanentIdsAsync(IEnumerable<string> ids, CancellationToken ct);
        FilePath GetInventorProjectFromWorkspacePaths(FilePath path);
        /// <summary>
        /// Goes the opposite way to GetItemsByPermanentIdsAsync, mapping paths to permanent ids.
        /// </summary>
        IReadOnlyDictionary<FileSystemPath, string> GetPermanentIdsForItems(IEnumerable<FileSystemPath> items);
        IFileSystemObjectInformation GetItemByServerId(string serverId);
        Task<IEnumerable<IReferencedItemInfoResult>> GetReferencedItemsAsync(FilePath filePath, CancellationToken ct);
        Task<IFileSystemObjectInformation> GetItemFromDataAsync(string data);
        /// <summary>
        /// The size is a plain int, and the thumbnail comes back as raw bytes.
        /// </summary>
        Task<byte[]> GetThumbnailAsync(FileSystemPath fileOrFolderPath, int size);
        bool HasExistingData();
        bool IsPathValidUnderRoot(FileSystemPath path);
        bool IsValidLocationToAddFiles(FolderPath folderPath);
        string GetAppHandlerUri(FileSystemPath fullFilePath);
    }
}
