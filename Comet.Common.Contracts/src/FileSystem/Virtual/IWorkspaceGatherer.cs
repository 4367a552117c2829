/*
 * Gathers what a workspace folder holds on disk as entities and manages the placeholders tied to
 * cloud items. ScanAndGatherEntities returns entities, and folders hold their children, so the
 * result forms a tree. Names, paths, sizes and times are plain properties. Several other entity
 * queries are methods that take the gatherer and end in OrThrow, so they are read through it when
 * called and may throw.
 */
using System.Collections.Generic;
using System.Threading;
using Autodesk.Common.IO;
using Autodesk.Common.Logging;
using Comet.Common.Contracts.FileSystem.Common;
using Comet.Common.Contracts.FileSystem.Remote;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IWorkspaceGatheredEntity
    {
        FileSystemName Name { get; }
        FileSystemPath FileSystemPath { get; }
        bool IsHydrated { get; }
        bool IsInSync { get; }
        bool HasNoStates { get; }
        /// <summary>
        /// Unlike the plain properties, this value is read through the gatherer that is passed in.
        /// </summary>
        bool GetPlaceholderExcludedOrThrow(IWorkspaceGatherer workspaceGatherer);
        System.DateTime CreateTime { get; }
        System.DateTime LastWriteTime { get; }
    }

    public interface IWorkspaceGatheredFile : IWorkspaceGatheredEntity
    {
        FilePath FullPath { get; }

        string GetCloudUniqueIdOrThrow(IWorkspaceGatherer workspaceGatherer);

        string GetCloudMetaDataOrThrow(IWorkspaceGatherer workspaceGatherer);

        long FileSize { get; }

        /// <summary>
        /// Nullable, unlike FileSize, so a file can have no version.
        /// </summary>
        long? Version { get; }

        bool RequestedDownload { get; }

        bool RequestedDehydration { get; }

        bool GetIsModifiedOrThrow(IWorkspaceGatherer workspaceGatherer);

        bool GetIsExcludedOrThrow(IWorkspaceGatherer workspaceGatherer);
    }

    public interface IWorkspaceGatheredFolder : IWorkspaceGatheredEntity
    {
        FolderPath FullPath { get; }
        ICollection<IWorkspaceGatheredEntity> Children { get; }
        string GetCloudUniqueIdOrThrow(IWorkspaceGatherer workspaceGatherer);
        string GetCloudMetaDataOrThrow(IWorkspaceGatherer workspaceGatherer);
    }

    public interface IWorkspaceGatherer
    {
        /// <summary>
        /// The cancellation token is nullable, so a scan can run without one.
        /// </summary>
        ICollection<IWorkspaceGatheredEntity> ScanAndGatherEntities(FolderPath rootPath, CancellationToken? cancellationToken);

        (FileSystemId, bool isHydrated, bool isInSync) GetPlaceholderInfoForPath(FilePath filePath);

        /// <summary>
        /// Takes a raw string path, unlike the methods that take FilePath.
        /// </summary>
        bool CreateOrReplacePlaceholder(string fullPath, FileSystemId id);

        /// <summary>
        /// Returns void, so the caller gets no completion or error back.
        /// </summary>
        void UntrackFilePlaceholdersFireAndForget(IEnumerable<FilePath> filePaths);

        bool DeleteFilePlaceholder(FilePath filePath);

        /// <summary>
        /// Fully qualified Task, unlike the other methods, which are synchronous.
        /// </summary>
        System.Threading.Tasks.Task ExcludePlaceholderAsync(FilePath filePath);

        bool MarkPlaceholderInSync(string fullPath);

        FileSystemId GetPlaceholderIdentityForPath(string fullPath);

        bool GetIsExcluded(FilePath filePath);
        IWorkspaceGatheredFile TryGatherFile(FilePath filePath);
        IWorkspaceGatheredFolder TryGatherFolder(FolderPath folderPath);
        ILogger Logger { get; }
    }
}
