/*
 * Base for activity hints, recording which source reported the activity.
 */
namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IWorkspaceActivityHintBase
    {
        WorkspaceActivitySource Source { get; }
    }
}
