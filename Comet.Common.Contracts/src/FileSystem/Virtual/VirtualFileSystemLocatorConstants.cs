/*
 * Holds the default timeout argument for IVirtualFileSystemLocator.WaitForMountedDrive.
 */
namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public static class VirtualFileSystemLocatorConstants
    {
        public const int DefaultMountedDriveWaitTime = 20000;
    }
}
