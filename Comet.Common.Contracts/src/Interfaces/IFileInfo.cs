/*
 * A file's length and containing directory, added to the shared IFileSystemInfo members.
 */
namespace Comet.Common.Contracts.Interfaces
{
    public interface IFileInfo : IFileSystemInfo
    {
        long Length { get; }

        IDirectoryInfo Directory { get; }
    }
}
