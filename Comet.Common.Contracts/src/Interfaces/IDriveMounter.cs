/*
 * Mounts and dismounts drives, each identified by a Guid and a VirtualFileSystemType, and raises
 * DriveMountFailed or DriveUnmountFailed when either fails. It can also check for a previous
 * mount, refresh all drives and mount the stored configurations.
 */
using System;
using System.Threading.Tasks;
using Autodesk.Common.IO;
using Comet.Common.Contracts.FileSystem.Common;

namespace Comet.Common.Contracts.Interfaces
{
    public interface IDriveMounter
    {
        event Action<IDriveMountFailedEventArgs> DriveMountFailed;

        event Action<Exception> DriveUnmountFailed;

        /// <summary>
        /// Takes the VirtualFileSystemType on every call; DismountDriveAsync needs the same
        /// parameter.
        /// </summary>
        Task MountDriveAsync(
            string driveName,
            FolderPath workspaceLocation,
            FilePath driveIconPath,
            Guid driveId,
            string driveType,
            string immutableUniqueId,
            bool mountImmediately,
            VirtualFileSystemType virtualFileSystemType);

        /// <summary>
        /// sessionEnding is false unless the caller passes true.
        /// </summary>
        Task DismountDriveAsync(Guid driveId, VirtualFileSystemType virtualFileSystemType, bool sessionEnding = false);

        void Reset(Guid driveId);

        /// <summary>
        /// Checks asynchronously whether an earlier mount exists at a workspace folder.
        /// </summary>
        Task<bool> PreviousMountExistsAsync(FolderPath workspaceLocation);

        void RefreshAllDrives();

        Task MountDriveConfigurationsAsync();
    }
}
