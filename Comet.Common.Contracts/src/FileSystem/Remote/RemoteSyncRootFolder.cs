using System;
using Comet.Common.Contracts.FileSystem.Common;

namespace Comet.Common.Contracts.FileSystem.Remote
{
    /// <summary>
    /// Represents a special type of folder which is marked as the sync root.
    /// </summary>
    /// <remarks>
    /// This folder type prevents people from performing selected operations on the sync root, such as deleting/renaming.
    /// </remarks>
    public class RemoteSyncRootFolder : RemoteFolder
    {
        /// <summary>
        /// The base call fixes the flag to false and capabilities to None, and passes null for the
        /// last two arguments, so a sync root never gets capabilities from the caller; only
        /// identity, timestamps and properties vary.
        /// </summary>
        public RemoteSyncRootFolder(
            FileSystemId id,
            IFileSystemId parentId,
            FileSystemName name,
            string displayName,
            DateTimeOffset createdAt,
            DateTimeOffset modifiedAt,
            System.Collections.Generic.Dictionary<string, IFileSystemPropertyValue> properties = null)

        : base(
            id,
            parentId,
            name,
            displayName,
            createdAt,
            modifiedAt,
            false,
            RemoteFileCapabilities.None,
            properties,
            null,
            null)

        {
        }
    }
}
