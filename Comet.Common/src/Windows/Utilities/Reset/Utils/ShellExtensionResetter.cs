/*
 * Removes the product's shell extension registrations from the current user's registry hive.
 * ResetCurrentUser first asks the unregistrar to undo what it knows about. It then scans each
 * namespace root and each CLSID root, deleting any direct subkey whose default value exactly
 * matches a name in the matching list. ExaminingRegistryKeys gives the subkey count of each root
 * before that root is scanned, and DeletingRegistryKey announces each deletion. Every removal is
 * recorded as a pair of full key path and the default value that matched.
 */
namespace Comet.Common.Windows.Utilities.Reset.Utils
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Comet.Common.Contracts.Interfaces;
	using Comet.Common.Utilities.Collections;
	using Comet.Common.Utils;
	using Comet.ShellExtensions.Registration;
	using Autodesk.Extensions;

	sealed class ShellExtensionResetter : IShellExtensionResetter
	{
		// Only the CurrentUser hive exists in ClearCurrentUser (the purpose here).
		// See https://docs.microsoft.com/en-us/windows/win32/api/winreg/nf-winreg-regopencurrentuser

		// Putting both here. (assuming 64 bit windows)
		// On 32 bit windows Software\Classes\WOW6432Node would be replaced with Software\Classes, which doesn't include the 2nd list
		internal static readonly string[] _clsidRoots = new [] {
			@"Software\Classes\CLSID",
			@"Software\Classes\WOW6432Node\CLSID"
		};

		internal static readonly string[] _nameSpaceExtensionRoots = new[]
		{
			@"Software\Microsoft\Windows\CurrentVersion\Explorer\MyComputer\NameSpace",
			@"Software\WOW6432Node\Microsoft\Windows\CurrentVersion\Explorer\MyComputer\NameSpace",

			@"Software\Microsoft\Windows\CurrentVersion\Explorer\Desktop\NameSpace",
			@"Software\WOW6432Node\Microsoft\Windows\CurrentVersion\Explorer\Desktop\NameSpace",
		};

		/// <summary>
		/// These are matched against the default values of subkeys under the namespace roots. The
		/// comparison is exact and case-sensitive.
		/// </summary>
		internal static readonly string[] _namespaceExtensionNames = new[]
		{
			"Drive",
			"Autodesk Docs",
			"Autodesk Forma",
			"BIM 360 Team",
			"Fusion 360",
			"Fusion",
			"DiskToDisk - Cloud",
			"2ndDrive - Cloud",
			"Autodesk"
			};

		/// <summary>
		/// Matching is exact, so both the longer class description form and the plain name have to
		/// be listed.
		/// </summary>
		internal static readonly string[] _clsidNames = new[]
		{
			"Autodesk Docs.ShellFolder class",
			"Autodesk Forma.ShellFolder class",
			"BIM 360 Team.ShellFolder class",
			"Fusion 360.ShellFolder class",
			"Fusion.ShellFolder class",
			"Drive.ShellFolder class",
			"2ndDrive - Cloud.ShellFolder class",
			"DiskToDisk - Cloud.ShellFolder class",
			"Autodesk.ShellFolder class",
			"Autodesk Docs",
			"Autodesk Forma",
		};

		public event Action<string> DeletingRegistryKey;
		public event Action<string, int> ExaminingRegistryKeys;

		readonly IRegistryService _registryService;
		readonly IProductProcessUtils _productProcessUtils;
		readonly IShellExtensionUnregistrar _shellExtensionUnregistrar;

		public ShellExtensionResetter(
			IRegistryService registryService,
			IProductProcessUtils productProcessUtils,
			IShellExtensionUnregistrar shellExtensionUnregistrar)
		{
			Check.IsNotNull(registryService, nameof(registryService));
			Check.IsNotNull(productProcessUtils, nameof(productProcessUtils));
			Check.IsNotNull(shellExtensionUnregistrar, nameof(shellExtensionUnregistrar));

			_registryService = registryService;
			_productProcessUtils = productProcessUtils;
			_shellExtensionUnregistrar = shellExtensionUnregistrar;
		}

		public ShellExtensionResetterResult ResetCurrentUser()
		{
			_productProcessUtils.ThrowIfProductIsRunning();

			// First call the unregistrar.  It will retry any failures on their paths.
			_shellExtensionUnregistrar.UnregisterAll();

			// Then force clear any ours by name
			var namespaceExtensionsRemoved = _nameSpaceExtensionRoots.Select(r => CleanRoot(r, _namespaceExtensionNames));
			var clsidsRemoved = _clsidRoots.Select(r => CleanRoot(r, _clsidNames));
			// The Select calls are lazy. ToList runs CleanRoot for all namespace roots first and
			// then all CLSID roots, and the events fire during this call.
			var removed = namespaceExtensionsRemoved.Concat(clsidsRemoved).SelectMany(k=>k).ToList();

			return new ShellExtensionResetterResult(removed);
		}

		IEnumerable<KeyValuePair<string, string>> CleanRoot(string rootKey, string[] ourNames)
		{
			var removed = new List<KeyValuePair<string, string>>();
			var subkeys = _registryService.GetRegistrySubKeyNames(rootKey);
			// Raised before any subkey is read, so a listener can size its progress from the
			// count.
			ExaminingRegistryKeys?.Invoke(rootKey, subkeys.Length);
			foreach (var subkey in subkeys)
			{
				var defaultValue = GetDefaultValueIfOurKey(rootKey, subkey, ourNames);
				if (defaultValue != null)
				{
					var fullKey = GetFullKey(rootKey, subkey);
					DeletingRegistryKey?.Invoke(fullKey);
					// The event fires before the delete, so a listener sees the key while it still
					// exists.
					_registryService.DeleteRegistrySubKeyTree(rootKey, subkey, true);

					var item = KeyValuePairUtils.CreateStringPair(fullKey, defaultValue);
					removed.Add(item);
				}
			}
			return removed;
		}

		string GetDefaultValueIfOurKey(string rootKey, string subKeyName, string[] ourNames)
		{
			var fullKey = GetFullKey(rootKey, subKeyName);
			// Reads the subkey's unnamed default value. A key whose default value is not one of
			// the listed names gets null back and is kept.
			var value = _registryService.ReadRegistryString(fullKey, @"", "");
			if (!ourNames.Contains(value, StringComparer.InvariantCulture))
			{
				return null;
			}
			return value;
		}

		static string GetFullKey(string key, string subKeyName)
		{
			// Example: root Software\Classes\CLSID with subkey {guid} gives
			// Software\Classes\CLSID\{guid}.
			return $@"{key}\{subKeyName}";
		}
	}

	public sealed class ShellExtensionResetterResult
	{
		/// <summary>
		/// Each pair holds the deleted key's full path and the default value that identified it.
		/// </summary>
		public IEnumerable<KeyValuePair<string, string>> RemovedRegistryKeys { get; }

		public ShellExtensionResetterResult(IEnumerable<KeyValuePair<string, string>> removedRegistryKeys)
		{
			Check.IsNotNull(removedRegistryKeys, nameof(removedRegistryKeys));

			RemovedRegistryKeys = removedRegistryKeys;
		}
	}
}
