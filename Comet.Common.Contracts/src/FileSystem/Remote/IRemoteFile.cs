/*
 * Describes a file on the remote side: the shared item data plus its size, lock, version, hidden
 * flag and compliance details.
 */
using Comet.Common.Contracts.FileSystem.Common;

namespace Comet.Common.Contracts.FileSystem.Remote
{
    public interface IRemoteFile : IRemoteFileSystemItem
    {
        long FileSize { get; }

        IFileLockInformation LockInformation { get; }

        long Version { get; }

        bool Hidden { get; }

        IFileComplianceInformation ComplianceInformation { get; }
    }
}
