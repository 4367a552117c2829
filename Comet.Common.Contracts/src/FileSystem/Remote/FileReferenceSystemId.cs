using Autodesk.Extensions;
using System.Collections.Generic;

namespace Comet.Common.Contracts.FileSystem.Remote
{
    /// <summary>
    /// Represents the global file system identifier of a file, according to a specific file provider
    /// </summary>
    public sealed record FileReferenceSystemId
    {
        /// <param name="fileSystemId">The file system identifier.</param>
        /// <param name="metadata">metadata for unique file system id, for example for a/360 it will be data metadata</param>
        public FileReferenceSystemId(FileSystemId fileSystemId, IEnumerable<KeyValuePair<string, object>> metadata)
        {
            // Neither argument is checked, so null metadata or a default identifier is stored as
            // given.
            FileSystemId = fileSystemId;
            // The sequence is kept by reference, not copied; a lazy or mutable source is
            // enumerated again on each read.
            Metadata = metadata;
        }

        public FileSystemId FileSystemId { get; }

        public IEnumerable<KeyValuePair<string, object>> Metadata { get; }
    }
}
