/*
 * Immutable record of one workspace activity: the affected path, the kind of event, its source,
 * and whether the content changed. Each value is held in a readonly field set once in the
 * constructor and exposed through a read-only property. The constructor checks nothing, so a null
 * path is kept as is.
 */
using Autodesk.Common.IO;

#pragma warning disable CA1822 // Mark as static

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public sealed class WorkspaceActivityHint : IWorkspaceActivityHint
    {
        /// <summary>
        /// Backs Path and holds the constructor's path argument unchanged.
        /// </summary>
        private readonly FileSystemPath mediaPath;
        private readonly WorkspaceActivityEventType eventType;
        private readonly WorkspaceActivitySource source;
        private readonly bool contentChanged;

        public WorkspaceActivityHint(FileSystemPath path, WorkspaceActivityEventType eventType, WorkspaceActivitySource source, bool contentChanged)
        {
            mediaPath = path;
            this.eventType = eventType;
            this.source = source;
            this.contentChanged = contentChanged;
        }

        public FileSystemPath Path
        {
            get
            {
                return mediaPath;
            }
        }

        public WorkspaceActivityEventType EventType
        {
            get
            {
                return eventType;
            }
        }

        public WorkspaceActivitySource Source
        {
            get
            {
                return source;
            }
        }

        public bool ContentChanged
        {
            get
            {
                return contentChanged;
            }
        }
    }
}
