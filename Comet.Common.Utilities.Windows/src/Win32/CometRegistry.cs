using Autodesk.Extensions;

using Comet.Common.Contracts.Interfaces;

using Microsoft.Win32;

using System.Collections.Generic;
using System.Linq;

namespace Comet.Common.Utilities.Win32
{
	/// <summary>
	/// A utility class to retrieve Comet client entries from Windows Registry.
	/// </summary>
	public sealed class CometRegistry : ICometRegistry
	{
		private const string WorkspaceKey = "Workspaces";
		
		/// <summary>
		/// A utility method to get comet the current user key.
		/// </summary>
		private static RegistryKey CometCurrentUserKey => Registry.CurrentUser.CreateSubKey(@"Software\Autodesk\Comet");

		/// <summary>
		/// A utility method to get Autodesk Drive the current user key.
		/// </summary>
		private static RegistryKey AutodeskDriveCurrentUserKey => Registry.CurrentUser.CreateSubKey(@"Software\Autodesk\Autodesk Drive");

		/// <summary>
		/// A utility method to get the registered list of workspace paths.
		/// </summary>
		private static string[] CometWorkspacePaths
		{
			// A missing value, or one of another kind such as a single string, reads as an empty
			// array.
			get
			{
				using var key = CometCurrentUserKey;
				return key.GetValue(WorkspaceKey) as string[] ?? [];
			}
			set
			{
				// The list is written under both keys, but only the first key is read back.
				using (var key = CometCurrentUserKey) key.SetValue(WorkspaceKey, value, RegistryValueKind.MultiString);
				using (var key = AutodeskDriveCurrentUserKey) key.SetValue(WorkspaceKey, value, RegistryValueKind.MultiString);
			}
		}

		/// <inheritdoc />
		public IEnumerable<string> GetCometWorkspacePaths()
		{
			return CometWorkspacePaths;
		}

		/// <inheritdoc />
		public void SetCometWorkspacePaths(IEnumerable<string> paths)
		{
			Check.IsNotNull(paths, nameof(paths));

			// ToArray enumerates a lazy sequence once. MultiString then stores the array as one
			// REG_MULTI_SZ value.
			CometWorkspacePaths = paths.ToArray();
		}
	}
}
