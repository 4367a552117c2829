/*
 * Raises the item-synced event to subscribers, either from ready-made event arguments or from a
 * path, an identifier and an in-sync flag.
 */
using Autodesk.Common.IO;
using Comet.Common.Contracts.FileSystem.Remote;
using Comet.Common.Contracts.FileSystem.Virtual.Notifications;
using System;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IFileSystemItemSyncedEventManager
    {
        event EventHandler<FileSystemItemSyncedEventArgs> FileSystemItemSynced;

        void SendEvent(object sender, FileSystemItemSyncedEventArgs e);

        void SendEvent(object sender, FileSystemPath path, IFileSystemId id, bool inSync);
    }
}
