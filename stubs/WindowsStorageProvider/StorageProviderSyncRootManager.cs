// Stand-in for the OS sync-root manager (Windows.Storage.Provider), which can't be had here.
// Only the members the program calls, plus Register to set up a machine. The sync roots live in
// the registry key where Windows keeps them, one subkey per id, holding the root's path.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace Windows.Storage.Provider
{
	public sealed class StorageProviderSyncRootInfo
	{
		public string Id { get; set; }

		public string DisplayNameResource { get; set; }

		public string Path { get; set; }
	}

	public static class StorageProviderSyncRootManager
	{
		const string SyncRootManagerKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\SyncRootManager";

		public static void Register(StorageProviderSyncRootInfo syncRootInformation)
		{
			if (string.IsNullOrEmpty(syncRootInformation?.Id)) throw new ArgumentException("A sync root needs an id.", nameof(syncRootInformation));
			using (var key = Registry.LocalMachine.CreateSubKey($@"{SyncRootManagerKey}\{syncRootInformation.Id}"))
			{
				key.SetValue("Id", syncRootInformation.Id);
				key.SetValue("DisplayNameResource", syncRootInformation.DisplayNameResource ?? "");
				key.SetValue("UserSyncRoots", syncRootInformation.Path ?? "");
			}
		}

		public static IReadOnlyList<StorageProviderSyncRootInfo> GetCurrentSyncRoots()
		{
			using (var root = Registry.LocalMachine.OpenSubKey(SyncRootManagerKey))
			{
				if (root == null) return new StorageProviderSyncRootInfo[0];
				return root.GetSubKeyNames().Select(name =>
				{
					using (var key = root.OpenSubKey(name))
					{
						return new StorageProviderSyncRootInfo
						{
							Id = key.GetValue("Id") as string ?? name,
							DisplayNameResource = key.GetValue("DisplayNameResource") as string,
							Path = key.GetValue("UserSyncRoots") as string,
						};
					}
				}).ToList();
			}
		}

		/// <summary>Throws ArgumentException when no sync root has that id, as Windows fails for an unknown id.</summary>
		public static void Unregister(string id)
		{
			using (var root = Registry.LocalMachine.CreateSubKey(SyncRootManagerKey))
			{
				root.DeleteSubKeyTree(id, true);
			}
		}
	}
}
