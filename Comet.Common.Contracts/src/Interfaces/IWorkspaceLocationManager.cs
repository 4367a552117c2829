using System.Threading.Tasks;
using Comet.Common.Contracts.Currency;

namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// Manages the current workspace location setting and handles changes to it.
/// </summary>
/// <remarks>
/// Calling applications should call code to check for and fix leftover workspaces
/// on startup to cover the case where the user closes the application while the
/// workspace is moving. Note that this operation may take a long time, so this
/// checking and fixing should happen asynchronously.
/// </remarks>
public interface IWorkspaceLocationManager : IWorkspaceLocationProvider
{
    /// <summary>
    /// When true the location comes from an administrator override.
    /// </summary>
    bool IsAdminOverride { get; }

    /// <summary>
    /// If <see cref="SetPendingWorkspaceLocationIfValidAsync"/> has run with the
    /// <see cref="WorkspaceLocationChangeResultEnum.LocationChanged"/> value, this is the value that the
    /// current location setting will be changed to. This will be set back to
    /// null after the change is complete.
    /// </summary>
    string? PendingWorkspaceLocation { get; }

    /// <summary>
    /// Null means the change is allowed; a value gives the reason it is refused.
    /// </summary>
    WorkspaceLocationChangeResultEnum? CanChangeLocation(
        bool hasPendingActions,
        bool isOffline);

    /// <summary>
    /// Only records the pending location; the move itself happens in
    /// ProcessWorkspaceLocationChangeIfNecessaryAsync.
    /// </summary>
    Task<WorkspaceLocationChangeResult> SetPendingWorkspaceLocationIfValidAsync(string path);

    /// <summary>
    /// Checks if the pending location change (from the
    /// <see cref="SetPendingWorkspaceLocationIfValidAsync"/> method) can be allowed and, if it can
    /// be allowed, performs the change to the new pending workspace location,
    /// moving the workspace.
    /// </summary>
    /// <param name="hasPendingActions">
    /// True if uploads, downloads, or workspace deletions are in progress.
    /// </param>
    Task<WorkspaceLocationChangeResult?> ProcessWorkspaceLocationChangeIfNecessaryAsync(
        bool hasPendingActions,
        bool isOffline);

    /// <summary>
    /// Checks for a leftover workspace and fixes it.
    /// </summary>
    string CheckForAndFixLeftoverWorkspace();

    /// <summary>
    /// Returns a version of the path in which the first folder PersonalWorkspace\ ... \ is now PersonalWorkspaceArchive\ ... \
    /// </summary>
    /// <param name="path">Optional path to use. If not specified,
    /// <see cref="IWorkspaceLocationProvider.WorkspacePath"/> is used.</param>
    /// <returns>A path in which the workspace folder is switched to archive and the proper suffix is added.</returns>
    string CreatePathForArchivedWorkspace(string? path = null);
}
