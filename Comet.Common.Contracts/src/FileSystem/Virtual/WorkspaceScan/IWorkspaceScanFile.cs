/*
 * A scan item narrowed to a file, exposing its path as FilePath.
 */
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.FileSystem.Virtual.WorkspaceScan
{
    public interface IWorkspaceScanFile : IWorkspaceScanEntity
    {
        FilePath FilePath { get; }
    }
}
