/*
 * Carries a non-blank path and its workspace activity type as event data; both are set once at
 * construction and cannot change afterward.
 */
using Autodesk.Extensions;
using System;

using Comet.Common.Contracts.FileSystem.Virtual;

namespace Comet.Common.Contracts.Interfaces
{
    public sealed class FileSystemPathEventArgs : EventArgs
    {
        public FileSystemPathEventArgs(string path, WorkspaceActivityEventType eventType)
        {
            // Null or whitespace-only paths fail this check before either property is set.
            Check.IsNotNullOrWhitespace(path, nameof(path));

            Path = path;
            EventType = eventType;
        }

        public string Path { get; }

        public WorkspaceActivityEventType EventType { get; }
    }
}
