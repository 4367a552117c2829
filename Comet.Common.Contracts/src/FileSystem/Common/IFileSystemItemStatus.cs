using Autodesk.Common.IO;

namespace Comet.Common.Contracts.FileSystem.Common
{
    /// <summary>
    ///     Provides information on the status of a single file system item
    /// </summary>
    public interface IFileSystemItemStatus
    {
        /// <summary>
        /// Path of the file system item
        /// </summary>
        FileSystemPath Path { get; }

        /// <summary>
        /// Whether the item is present on the disk
        /// </summary>
        bool OnDisk { get; }

        /// <summary>
        /// Whether the item is synchronized with the backend
        /// </summary>
        bool SyncedRemotely { get; }

        /// <summary>
        /// Whether the item is pinned to the device
        /// </summary>
        bool Pinned { get; }
    }
}
