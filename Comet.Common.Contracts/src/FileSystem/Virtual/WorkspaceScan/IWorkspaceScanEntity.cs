/*
 * Describes one workspace scan item: its path, plus a state and an operation taken from the
 * scan-result enums.
 */
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.FileSystem.Virtual.WorkspaceScan
{
    public interface IWorkspaceScanEntity
    {
        IWorkspaceScanResult.ItemState ItemState { get; }

        IWorkspaceScanResult.OperationType OperationType { get; }

        FileSystemPath Path { get; }
    }
}
