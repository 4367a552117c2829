/*
 * Read-only pairing of a file system id with its reference metadata.
 */
namespace Comet.Common.Contracts.FileSystem.Remote
{
    public interface IFileSystemReference
    {
        IFileSystemId FileSystemId { get; }
        IFileReferenceMeta ReferenceData { get; }
    }
}
