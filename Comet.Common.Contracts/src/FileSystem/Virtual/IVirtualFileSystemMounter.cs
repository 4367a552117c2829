/*
 * Mounts a drive from a display name, workspace folder, icon, id, drive type and file system type,
 * unmounts it by that id, and shuts down.
 */
using System;
using System.Threading.Tasks;
using Autodesk.Common.IO;
using Comet.Common.Contracts.FileSystem.Common;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IVirtualFileSystemMounter : IReadOnlyVirtualFileSystemMounter
    {
        Task<IMountedDrive> MountAsync(string displayName, FolderPath workspaceLocation, FilePath driveIconPath, Guid driveId, string driveType, VirtualFileSystemType virtualFileSystemType);

        Task ShutdownAsync();

        Task UnMountAsync(Guid driveId);
    }
}
