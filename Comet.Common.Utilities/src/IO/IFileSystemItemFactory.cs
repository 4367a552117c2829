/*
 * Creates file system items from a file path, a folder path or a path of either kind.
 */
namespace Comet.Common.Utilities.IO;

using Autodesk.Common.IO;

public interface IFileSystemItemFactory
{
    IFileSystemItem CreateFileItem(IFilePath path);

    IFileSystemItem CreateFolderItem(IFolderPath path);

    IFileSystemItem CreateItem(IFileSystemPath fileSystemPath);
}
