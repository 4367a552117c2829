/*
 * Thrown for a project that has no L2FS reference. The project id is both formatted into the
 * message and kept as a property for handlers.
 */
using System;
using JetBrains.Annotations;

namespace Comet.Common.Contracts.FileSystem.Common
{
    public sealed class MissingL2FSReferenceException : Exception
    {
        public MissingL2FSReferenceException(string projectId) : base($"No L2FS reference found for project '{projectId}'.")
        {
            ProjectId = projectId;
        }

        public string ProjectId { get; }
    }
}
