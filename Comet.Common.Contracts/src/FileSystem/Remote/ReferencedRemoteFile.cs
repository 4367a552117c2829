/*
 * Immutable pairing of a remote file with its reference id and a needs-fixing flag.
 */
using System;

namespace Comet.Common.Contracts.FileSystem.Remote
{
    public sealed class ReferencedRemoteFile : IReferencedRemoteFile
    {
        public ReferencedRemoteFile(IRemoteFile item, string referenceId, bool needsFixing)
        {
            // Item is not null-checked, so a null file is accepted, while a null referenceId
            // throws.
            Item = item;
            ReferenceId = referenceId ?? throw new ArgumentNullException(nameof(referenceId));
            NeedsFixing = needsFixing;
        }

        public IRemoteFile Item { get; }
        public string ReferenceId { get; }
        public bool NeedsFixing{ get; }
    }
}
