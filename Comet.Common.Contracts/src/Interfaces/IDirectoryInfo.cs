namespace Comet.Common.Contracts.Interfaces
{
    /// <summary>
    /// A directory's information, with the members every file system entry has.
    /// </summary>
    public interface IDirectoryInfo : IFileSystemInfo
    {
    }
}
