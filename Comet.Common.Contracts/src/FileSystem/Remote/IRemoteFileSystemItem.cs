/*
 * Members shared by remote files and folders: identity, parent, naming, creation and modification
 * times, the allowed operations as flags, and a dictionary of named property values.
 */
using System;
using System.Collections.Generic;
using Comet.Common.Contracts.FileSystem.Common;

namespace Comet.Common.Contracts.FileSystem.Remote
{
    public interface IRemoteFileSystemItem
    {
        FileSystemId Id { get; }

        /// <summary>
        /// Typed as the IFileSystemId interface, unlike Id, which uses the concrete FileSystemId.
        /// </summary>
        IFileSystemId ParentId { get; }

        FileSystemName Name { get; }

        string DisplayName { get; }

        DateTimeOffset CreatedAt { get; }

        DateTimeOffset ModifiedAt { get; }

        RemoteFileCapabilities Capabilities { get; }

        IReadOnlyDictionary<string, IFileSystemPropertyValue> Properties { get; }
    }
}
