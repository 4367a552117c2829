namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// The work may move files or only notify the user, depending on network state.
/// </summary>
public interface IMoveLeftoverWorkspacePresenter
{
    /// <summary>
    /// Checks if we need to move the leftover workspace. If we are on the corporate VPN and the workspace still points at the old default
    /// network workspace location, we will move the leftover workspace to the new location. If we are not on the corporate VPN, we will
    /// Notify the user that they need to connect to VPN to move the leftover workspace.
    /// </summary>
    void CheckIfNeedToMoveLeftoverWorkspaceAndNotify();
}
