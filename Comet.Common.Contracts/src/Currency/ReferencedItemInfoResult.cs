/*
 * Immutable implementation of the referenced-item result, with every value fixed once in the
 * constructor.
 */
using Comet.Common.Contracts.FileSystem.Common;
using System;

namespace Comet.Common.Contracts.Currency
{
    public sealed class ReferencedItemInfoResult : IReferencedItemInfoResult
    {
        public ReferencedItemInfoResult(IFileSystemObjectInformation itemInfo, string referenceId, bool needsFixing)
        {
            ItemInfo = itemInfo;
            // ReferenceId is required and a null value throws ArgumentNullException, while
            // ItemInfo is stored unchecked and may be null.
            ReferenceId = referenceId ?? throw new ArgumentNullException(nameof(referenceId));
            NeedsFixing = needsFixing;
        }

        public IFileSystemObjectInformation ItemInfo { get; }

        public string ReferenceId { get; }

        public bool NeedsFixing { get; }
    }
}
