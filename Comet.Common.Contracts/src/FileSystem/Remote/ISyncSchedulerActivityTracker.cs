/*
 * Receives notice that a sync folder was updated, tagged with a drive type.
 */
namespace Comet.Common.Contracts.FileSystem.Remote
{
    public interface ISyncSchedulerActivityTracker
    {
        void OnSyncFolderUpdated(string driveType, IFileSystemId syncFolderId);
    }
}
