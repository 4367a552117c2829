/*
 * Wraps a drive's root directory and the name of its file system format.
 */
namespace Comet.Common.Contracts.Interfaces
{
    using System.Runtime.CompilerServices;

    public interface IDriveInfo
    {
        IDirectoryInfo RootDirectory { get; }

        string DriveFormat { get; }
    }
}
