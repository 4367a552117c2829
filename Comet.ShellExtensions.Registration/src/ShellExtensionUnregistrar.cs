using System;
using System.IO;
using System.Linq;
using System.Security;
using Comet.Common.Utils;

namespace Comet.ShellExtensions.Registration
{
	/// <summary>
	/// Unregisters the shell folder classes of the product's drives for the current user.
	/// </summary>
	public interface IShellExtensionUnregistrar
	{
		void UnregisterAll();
	}

	/// <summary>
	/// A drive is registered as a namespace extension: an entry {clsid} under the NameSpace roots
	/// whose default value is the drive's name, and the class itself under Software\Classes\CLSID\{clsid}.
	/// Unregistering removes the class of every such entry; the namespace entries are left to the
	/// caller. A failed removal is retried before the next one is attempted.
	/// </summary>
	public sealed class ShellExtensionUnregistrar : IShellExtensionUnregistrar
	{
		const int Attempts = 3;

		static readonly string[] NameSpaceRoots =
		{
			@"Software\Microsoft\Windows\CurrentVersion\Explorer\MyComputer\NameSpace",
			@"Software\WOW6432Node\Microsoft\Windows\CurrentVersion\Explorer\MyComputer\NameSpace",
			@"Software\Microsoft\Windows\CurrentVersion\Explorer\Desktop\NameSpace",
			@"Software\WOW6432Node\Microsoft\Windows\CurrentVersion\Explorer\Desktop\NameSpace",
		};

		static readonly string[] ClassRoots =
		{
			@"Software\Classes\CLSID",
			@"Software\Classes\WOW6432Node\CLSID",
		};

		static readonly string[] DriveNames =
		{
			"Drive", "Autodesk Docs", "Autodesk Forma", "BIM 360 Team", "Fusion 360", "Fusion", "DiskToDisk - Cloud", "2ndDrive - Cloud", "Autodesk",
		};

		readonly IRegistryService _registryService;

		public ShellExtensionUnregistrar(IRegistryService registryService)
		{
			_registryService = registryService ?? throw new ArgumentNullException(nameof(registryService));
		}

		public void UnregisterAll()
		{
			var classIds = NameSpaceRoots
				.SelectMany(root => _registryService.GetRegistrySubKeyNames(root)
					.Where(id => DriveNames.Contains(_registryService.ReadRegistryString($@"{root}\{id}", "", ""), StringComparer.InvariantCulture)))
				.Distinct(StringComparer.OrdinalIgnoreCase)
				.ToList();

			foreach (var classRoot in ClassRoots)
			{
				foreach (var classId in classIds)
				{
					Retry(() => _registryService.DeleteRegistrySubKeyTree(classRoot, classId, false));
				}
			}
		}

		static void Retry(Action action)
		{
			for (int attempt = 1; ; attempt++)
			{
				try
				{
					action();
					return;
				}
				catch (Exception ex) when (attempt < Attempts && (ex is IOException || ex is UnauthorizedAccessException || ex is SecurityException))
				{
				}
			}
		}
	}
}
