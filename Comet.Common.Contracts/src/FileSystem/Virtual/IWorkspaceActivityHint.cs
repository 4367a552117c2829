/*
 * An activity hint for one path, carrying the event type and whether the content changed.
 */
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IWorkspaceActivityHint : IWorkspaceActivityHintBase
    {
        FileSystemPath Path { get; }
        WorkspaceActivityEventType EventType { get; }
        bool ContentChanged { get; }
    }
}
