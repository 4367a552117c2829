/*
 * Describes a remote folder: the shared item data plus a hidden flag, a naming standard and an
 * icon.
 */
using Comet.Common.Contracts.FileSystem.Common;

namespace Comet.Common.Contracts.FileSystem.Remote
{
    public interface IRemoteFolder : IRemoteFileSystemItem
    {
        bool Hidden { get; }

        IFolderNamingStandard NamingStandard { get; }

        IItemIconInformation Icon { get; }
    }
}
