/*
 * Sources that can report a workspace activity hint, read through IWorkspaceActivityHintBase.
 */
namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public enum WorkspaceActivitySource
    {
        CFAPI,
        Watcher,
        Internal
    }
}
