/*
 * Records that a workspace event of a given type on a path is to be skipped, stamped with the
 * local time at construction. Equality uses only the path and event type, so two records for the
 * same path and type made at different times compare equal, and a set or dictionary treats them as
 * one entry.
 */
using System;
using Autodesk.Common.IO;
using Autodesk.Extensions;
using Comet.Common.Contracts.FileSystem.Virtual;
using JetBrains.Annotations;

namespace Comet.Common.Contracts.Interfaces
{
    public sealed class WorkspaceActivitySkipEvent
    {
        public WorkspaceActivitySkipEvent([NotNull] FileSystemPath fullPath, WorkspaceActivityEventType eventType)
        {
            // Checking the path's value rejects an empty or whitespace path as well as a null
            // one.
            Check.IsNotNullOrWhitespace(fullPath?.Value, nameof(fullPath));

            Path = fullPath;
            EventType = eventType;
            EventTime = DateTime.Now;
        }

        public FileSystemPath Path { get; }

        public WorkspaceActivityEventType EventType { get; }

        public DateTime EventTime { get; }

        public override bool Equals(object obj)
        {
            if (!(obj is WorkspaceActivitySkipEvent other))
            {
                return false;
            }

            return Path.Equals(other.Path) && EventType == other.EventType;
        }

        public override int GetHashCode()
        {
            // Hashes the same two values that Equals compares, so equal records produce equal hash
            // codes.
            return (Path, EventType).GetHashCode();
        }
    }
}
