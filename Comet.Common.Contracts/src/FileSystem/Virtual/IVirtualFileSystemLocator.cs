/*
 * Finds where a drive type is mounted and waits asynchronously for it to mount, using the default
 * timeout from VirtualFileSystemLocatorConstants.
 */
using System.Threading.Tasks;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IVirtualFileSystemLocator
    {
        FolderPath GetMountLocation(string driveType);
        Task<bool> WaitForMountedDrive(string driveType, int timeout = VirtualFileSystemLocatorConstants.DefaultMountedDriveWaitTime);
    }
}
