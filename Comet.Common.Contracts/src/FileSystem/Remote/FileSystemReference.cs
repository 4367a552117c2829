/*
 * Immutable pairing of a file system id with reference metadata. The constructor rejects null for
 * either argument, so both properties are non-null once an instance exists.
 */
using System;
using Comet.Common.Contracts.FileSystem.Remote;

namespace Comet.Common.Contracts.FileSystem.Remote
{
    public sealed class FileSystemReference : IFileSystemReference
    {
        public FileSystemReference(IFileSystemId fileSystemId, IFileReferenceMeta referenceData)
        {
            this.FileSystemId = fileSystemId ?? throw new ArgumentNullException(nameof(fileSystemId));
            this.ReferenceData = referenceData ?? throw new ArgumentNullException(nameof(referenceData));
        }

        public IFileSystemId FileSystemId { get; }

        public IFileReferenceMeta ReferenceData { get; }
    }
}
