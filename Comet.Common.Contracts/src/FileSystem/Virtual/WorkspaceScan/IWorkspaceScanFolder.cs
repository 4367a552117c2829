/*
 * A scan item narrowed to a folder, exposing its path as FolderPath.
 */
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.FileSystem.Virtual.WorkspaceScan
{
    public interface IWorkspaceScanFolder : IWorkspaceScanEntity
    {
        FolderPath FolderPath { get; }
    }
}
