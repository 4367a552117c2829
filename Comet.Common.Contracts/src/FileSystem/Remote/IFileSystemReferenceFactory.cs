/*
 * Creates file system references, either from three raw strings or from an existing concrete id
 * and metadata object.
 */
namespace Comet.Common.Contracts.FileSystem.Remote
{
    public interface IFileSystemReferenceFactory
    {
        IFileSystemReference CreateFileSystemReference(string uniqueId, string metaData, string referenceMeta);
        IFileSystemReference CreateFileSystemReference(FileSystemId fileSystemId, FileReferenceMeta referenceMeta);
    }
}
