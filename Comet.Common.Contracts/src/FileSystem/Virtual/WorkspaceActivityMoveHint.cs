/*
 * Immutable record of a move in the workspace: the path before the move, the path after it, and
 * its source. The three values are fixed in the constructor with no checks and read back unchanged
 * through properties. Unlike a plain activity hint, it carries no event type or content flag.
 */
using Autodesk.Common.IO;
using JetBrains.Annotations;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public sealed class WorkspaceActivityMoveHint : IWorkspaceActivityMoveHint
    {
        private readonly FileSystemPath originalMediaPath;
        private readonly FileSystemPath destinationPath;
        private readonly WorkspaceActivitySource source;

        public WorkspaceActivityMoveHint(
            FileSystemPath originalPath,
            FileSystemPath destinationPath,
            WorkspaceActivitySource source)
        {
            originalMediaPath = originalPath;
            this.destinationPath = destinationPath;
            this.source = source;
        }

        public FileSystemPath OriginalPath
        {
            get
            {
                return originalMediaPath;
            }
        }

        public FileSystemPath DestinationPath
        {
            get
            {
                return destinationPath;
            }
        }

        public WorkspaceActivitySource Source
        {
            get
            {
                return source;
            }
        }
    }
}
