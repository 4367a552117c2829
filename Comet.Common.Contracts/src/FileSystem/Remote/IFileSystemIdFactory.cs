/*
 * Creates a file system id from a unique id string and a metadata string.
 */
namespace Comet.Common.Contracts.FileSystem.Remote
{
    public interface IFileSystemIdFactory
    {
        IFileSystemId CreateFileSystemId(string uniqueId, string metaData);
    }
}
