/*
 * Builds remote-file-system objects from plain values: a RemoteFolder from four path strings, and
 * a referenced-item result from a referenced file, two relative paths and item information.
 */
using Autodesk.Common.IO;
using Comet.Common.Contracts.Currency;
using Comet.Common.Contracts.FileSystem.Common;

namespace Comet.Common.Contracts.FileSystem.Remote
{
    public interface IRemoteFileSystemFactory
    {
        RemoteFolder CreateRemoteFolder(string rootFolderPath, string parentFolderPath, string folderPath, string folderName);

        IReferencedItemInfoResult CreateReferencedItemInfoResult(IReferencedRemoteFile referencedRemoteFile, RelativePath parentRelativePath, RelativePath relativePath, IFileSystemObjectInformation itemInfo);
    }
}
