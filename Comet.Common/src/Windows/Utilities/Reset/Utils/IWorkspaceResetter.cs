/*
 * Contract for resetting the current user's workspace, returning WorkspaceResetterResult.
 */
namespace Comet.Common.Windows.Utilities.Reset.Utils
{
    public interface IWorkspaceResetter
    {
        WorkspaceResetterResult ResetCurrentUser();
    }
}
