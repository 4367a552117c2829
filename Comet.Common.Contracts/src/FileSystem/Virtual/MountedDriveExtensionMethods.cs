using Autodesk.Common.IO;
using Autodesk.Extensions;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    /// <summary>
    /// Extension methods over read-only mounted drives.
    /// </summary>
    public static class MountedDriveExtensionMethods
    {
        /// <summary>
        /// Gets the path to the workspace location of the mounted drive.
        /// </summary>
        /// <param name="mountedDrive">The mounted drive.</param>
        /// <returns>The drive's workspace location.</returns>
        public static FolderPath GetWorkspaceLocation(this IReadOnlyMountedDrive mountedDrive)
        {
            // Fails fast on a null drive instead of a null dereference on Settings.
            Check.IsNotNull(mountedDrive, nameof(mountedDrive));

            // Reads straight through Settings, so the result follows the drive's current settings
            // object.
            return mountedDrive.Settings.WorkspaceLocation;
        }
    }
}
