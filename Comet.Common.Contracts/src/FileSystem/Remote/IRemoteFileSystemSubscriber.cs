/*
 * Receives sync callbacks: a start notice per folder, async handling of each response, and
 * failures.
 */
using System.Threading.Tasks;

namespace Comet.Common.Contracts.FileSystem.Remote
{
    public interface IRemoteFileSystemSubscriber
    {
        void NotifyOfSyncStart(FileSystemId id, bool isInitialSync);
        Task ConsumeSyncResponseAsync(ISyncResponse response, System.Threading.CancellationToken ct);
        void ConsumeSyncError(IFailedSyncResponse failureResponse);
    }
}
