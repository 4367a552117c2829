namespace Comet.Common.Contracts.FileSystem.Virtual
{
    using System;
    using System.Collections.Generic;
    using Autodesk.Common.IO;

    /// <summary>
    /// Represents an object that collects hints about changes made to the workspace.
    /// </summary>
    public interface IWorkspaceActivityHintCollector
    {
        /// <summary>
        /// The event that is signaled when a hint is recorded.
        /// </summary>
        event EventHandler<WorkspaceActivityEventArgs> WorkspaceActivity;

        /// <summary>
        /// Records a hint about the change
        /// </summary>
        /// <param name="path">the path to the file</param>
        /// <param name="changeType">a string describing the type of change.</param>
        void RecordHint(FileSystemPath path, string changeType);

        /// <summary>
        /// Records a hint about the change
        /// </summary>
        /// <param name="fromPath">the original location of the file</param>
        /// <param name="toPath">the new location of the file</param>
        /// <param name="changeType">a string describing the type of change.</param>
        void RecordMoveHint(FileSystemPath fromPath, FileSystemPath toPath, string changeType);

        /// <summary>
        /// Gets the hints collected from all sources.
        /// </summary>
        IReadOnlyCollection<FileSystemPath> Hints { get; }

        /// <summary>
        /// Call this to clear recorded hints after the client has accounted for the changes.
        /// </summary>
        /// <param name="pathPrefix">if specified, the client should clear only hints on paths starting with the specified prefix.</param>
        void ClearHints(FileSystemPath pathPrefix);
    }
}
