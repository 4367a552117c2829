using System.Threading.Tasks;

namespace Comet.Common.Contracts.Interfaces
{
    /// <summary>
    /// Presenter interface for changing the workspace root.
    /// </summary>
    public interface IChangeWorkspaceStartupPresenter
    {
        /// <summary>
        /// Changes the workspace root if it is pending from LastWorkspace.
        /// </summary>
        /// <param name="hasPendingActions">True if files are being sync'd.</param>
        /// <param name="isOffline">True if offline.</param>
        /// <returns>Nothing to be awaited.</returns>
        Task AttemptWorkspaceChangeIfPendingAtStartupAsync(bool hasPendingActions, bool isOffline);
    }
}
