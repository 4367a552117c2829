/*
 * Immutable pair of a file size and a hash string, which the constructor stores without
 * validation.
 */
namespace Comet.Common.Contracts.FileSystem.Remote.Responses
{
    public class CloudStorageFileDetails
    {
        public CloudStorageFileDetails(long fileSize, string hash)
        {
            FileSize = fileSize;
            Hash = hash;
        }

        public long FileSize { get; }
        public string Hash { get; }
    }
}
