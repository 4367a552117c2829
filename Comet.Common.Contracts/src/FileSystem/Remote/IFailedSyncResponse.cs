using System;

namespace Comet.Common.Contracts.FileSystem.Remote
{
    /// <summary>
    /// Contains the results of a failed synchronization attempt.
    /// </summary>
    public interface IFailedSyncResponse
    {
        /// <summary>
        /// The sync folder ID that failed to be synced.
        /// </summary>
        IFileSystemId SyncFolderId { get; }

        /// <summary>
        /// The error thrown while attempting to synchronize the sync folder.
        /// </summary>
        Exception Exception { get; }

    }
}
