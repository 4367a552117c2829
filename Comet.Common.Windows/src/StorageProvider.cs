/*
 * Thin instance wrapper over the static StorageProviderSyncRootManager, so code that lists or
 * removes sync roots can be given another IStorageProvider; each member passes one call through
 * with no added handling.
 */
using System.Collections.Generic;
using Windows.Storage.Provider;

namespace Comet.Common.Windows
{
    /// <summary>
    /// The OS sync-root manager behind an interface.
    /// </summary>
    public interface IStorageProvider
    {
        IReadOnlyList<StorageProviderSyncRootInfo> GetCurrentSyncRoots();

        void UnregisterSyncRoot(string id);
    }

    public sealed class StorageProvider : IStorageProvider
    {
        public IReadOnlyList<StorageProviderSyncRootInfo> GetCurrentSyncRoots() => StorageProviderSyncRootManager.GetCurrentSyncRoots();

        public void UnregisterSyncRoot(string id) => StorageProviderSyncRootManager.Unregister(id);
    }
}
