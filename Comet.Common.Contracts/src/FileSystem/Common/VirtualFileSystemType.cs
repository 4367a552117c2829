/*
 * Lists the two virtual file system kinds that drive mounting and dismounting take as a parameter.
 */
namespace Comet.Common.Contracts.FileSystem.Common
{
    public enum VirtualFileSystemType
    {
        Legacy = 0,
        CloudFileApi = 1
    }
}
