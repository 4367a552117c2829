/*
 * A file node in a local reference graph: path, name, size, reference count, and missing and
 * selected flags.
 */
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.Interfaces;

public interface ILocalFileVertex
{
    bool IsFileMissing { get; }

    bool IsSelectedFile { get; }

    int ReferenceCount { get; }

    FilePath Path { get; }

    string Name { get; }

    long Size { get; }
}
