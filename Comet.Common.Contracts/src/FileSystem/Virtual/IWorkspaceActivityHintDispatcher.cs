/*
 * Takes recorded single-path and move hints and exposes a WorkspaceActivity event that subscribers
 * can listen to.
 */
using System;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IWorkspaceActivityHintDispatcher
    {
        event EventHandler<WorkspaceActivityEventArgs> WorkspaceActivity;

        void RecordHint(IWorkspaceActivityHint hint);

        void RecordMoveHint(IWorkspaceActivityMoveHint moveHint);
    }
}
