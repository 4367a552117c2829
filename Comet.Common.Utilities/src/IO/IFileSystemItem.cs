/*
 * A file system entry: its path and whether it is a file.
 */
namespace Comet.Common.Utilities.IO;

using Autodesk.Common.IO;

public interface IFileSystemItem
{
    bool IsFile { get; }

    IFileSystemPath Path { get; }
}
