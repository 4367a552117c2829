/*
 * Unregisters the cloud sync roots that belong to the product for the current user. CleanUpDrives
 * reads every registered sync root and announces all of their ids. It then unregisters the roots
 * that ICometSyncRoot claims, raising UnregistringSyncRoot before each one.
 */
namespace Comet.Common.Windows.Utilities.Reset.Utils
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Comet.Common.Contracts.Interfaces;
	using global::Windows.Storage.Provider;
	using Autodesk.Extensions;

	sealed class SyncRootResetter : ISyncRootResetter
	{
		readonly IStorageProvider _storageProvider;
		readonly IProductProcessUtils _productProcessUtils;
		readonly ICometSyncRoot _cometSyncRoot;

		public event Action<IReadOnlyCollection<string>> SyncRootIdsDiscovered;
		public event Action<string> UnregistringSyncRoot;

		public SyncRootResetter(IStorageProvider storageProvider, IProductProcessUtils productProcessUtils, ICometSyncRoot cometSyncRoot)
		{
			Check.IsNotNull(storageProvider, nameof(storageProvider));
			Check.IsNotNull(productProcessUtils, nameof(productProcessUtils));
			Check.IsNotNull(cometSyncRoot, nameof(cometSyncRoot));

			_storageProvider = storageProvider;
			_productProcessUtils = productProcessUtils;
			_cometSyncRoot = cometSyncRoot;
		}

		public SyncRootResetterResult ResetCurrentUser()
		{
			_productProcessUtils.ThrowIfProductIsRunning();

			var removed = CleanUpDrives();

			return new SyncRootResetterResult(removed);
		}

		IEnumerable<StorageProviderSyncRootInfo> CleanUpDrives()
		{
			// A null result from the lookup is treated as having no sync roots.
			var current = SyncRootApiFailure.TryGetCurrentSyncRoots(_storageProvider)
						  ?? Array.Empty<StorageProviderSyncRootInfo>();
			var currentSyncrootIds = current.Select(s => s.Id).ToList();
			SyncRootIdsDiscovered?.Invoke(currentSyncrootIds);

			// This filter is lazy. The loop enumerates it once to unregister. The returned
			// sequence applies IsOurSyncRoot to the same list again whenever it is read, but does
			// not unregister again.
			var removed = current.Where(s => IsOurSyncRoot(s.Id));
			foreach (var id in removed.Select(s => s.Id))
			{
				UnregistringSyncRoot?.Invoke(id);
				// An exception here ends the loop, and later roots stay registered.
				_storageProvider.UnregisterSyncRoot(id);
			}

			return removed;
		}

		public bool IsOurSyncRoot(string syncrootId) => _cometSyncRoot.IsOurSyncRoot(syncrootId);
	}

	public sealed class SyncRootResetterResult
	{
		public IEnumerable<StorageProviderSyncRootInfo> RemovedSyncRoots { get; }

		public SyncRootResetterResult(IEnumerable<StorageProviderSyncRootInfo> removed)
		{
			Check.IsNotNull(removed, nameof(removed));

			RemovedSyncRoots = removed;
		}
	}
}
