using System.Threading.Tasks;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    /// <summary>
    /// Maintenance operations for mounted drives and for checking workspace locations.
    /// </summary>
    public interface IVirtualFileSystemOperations
    {
        /// <summary>
        /// Venture & DC API use different workspace locations
        /// </summary>
        void CleanupMountedDrives();

        /// <summary>
        /// Determines if the workspace location for the drive is valid.
        /// </summary>
        /// <param name="path">Desired workspace location to check validity on.</param>
        /// <returns>Null is valid.  Any strings returned are a message of why the workspace location is not valid.</returns>
        Task<string> IsValidDriveWorkspaceLocationAsync(FolderPath path);
    }
}
