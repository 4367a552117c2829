using Autodesk.Common.IO;

namespace Comet.Common.Contracts.FileSystem.Common
{
    /// <summary>
    ///     Provides access to <see cref="IFileSystemItemStatus" />,
    ///     which provides information on the status of a single file system item
    /// </summary>
    public interface IFileSystemItemStatusResolver
    {
        /// <summary>
        ///     Retrieves a <see cref="IFileSystemItemStatus" />
        /// </summary>
        IFileSystemItemStatus GetSyncStatus(FileSystemPath path);

        /// <summary>
        ///     Tries to retrieve a <see cref="IFileSystemItemStatus" /> or null.
        /// </summary>
        IFileSystemItemStatus TryGetSyncStatus(FileSystemPath path);
    }
}
