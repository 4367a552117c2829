/*
 * Describes a referenced item: its file system information, its reference ID, and whether it needs
 * fixing.
 */
using Comet.Common.Contracts.FileSystem.Common;

namespace Comet.Common.Contracts.Currency
{
    public interface IReferencedItemInfoResult
    {
        IFileSystemObjectInformation ItemInfo { get; }

        bool NeedsFixing { get; }

        string ReferenceId { get; }
    }
}
