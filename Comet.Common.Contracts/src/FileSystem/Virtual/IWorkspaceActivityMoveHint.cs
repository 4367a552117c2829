/*
 * An activity hint for a move, giving the original and destination paths.
 */
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IWorkspaceActivityMoveHint : IWorkspaceActivityHintBase
    {
        FileSystemPath OriginalPath { get; }

        FileSystemPath DestinationPath { get; }
    }
}
