/*
 * Registers and removes skip entries for workspace activity events, and tests whether an incoming
 * event may be skipped.
 */
using Comet.Common.Contracts.FileSystem.Virtual;

namespace Comet.Common.Contracts.Interfaces;

public interface IWorkspaceActivityIgnoreCache
{
    void SkipNextEvent(WorkspaceActivitySkipEvent skipEvent);

    void RemoveSkipNextEvent(WorkspaceActivitySkipEvent skipEvent);

    bool CanSkipEvent(WorkspaceActivityEventArgs eventArgs);
}
