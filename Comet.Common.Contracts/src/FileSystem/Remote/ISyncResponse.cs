/*
 * Describes one sync result for a folder: the files and folders present now and the ids of deleted
 * ones, plus an emptiness flag and a response type.
 */
using System.Collections.Generic;

namespace Comet.Common.Contracts.FileSystem.Remote
{

    public interface ISyncResponse
    {
        FileSystemId SyncFolderId { get; }
        IEnumerable<IRemoteFile> CurrentFiles { get; }
        IEnumerable<IRemoteFolder> CurrentFolders { get; }
        IEnumerable<FileSystemId> DeletedFiles { get; }
        IEnumerable<FileSystemId> DeletedFolders { get; }
        bool IsEmpty { get; }
        SyncResponseType ResponseType { get; }
    }
}
