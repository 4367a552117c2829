/*
 * Contract for checking a file system identifier against a related string; it is generic so the
 * caller gets back its own identifier type.
 */
namespace Comet.Common.Contracts.FileSystem.Remote
{
    public interface IFileSystemIdMethods
    {
        TFileSystemId ThrowIfInvalidMetaData<TFileSystemId>(TFileSystemId fileSystemId, string relatedString) where TFileSystemId : IFileSystemId;
    }
}
