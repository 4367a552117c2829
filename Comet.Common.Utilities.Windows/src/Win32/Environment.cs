using static Autodesk.Common.Windows.Win32.NativeHelpers;

using System;
using System.Security;

using Microsoft.Win32;

namespace Comet.Common.Utilities.Win32
{
	/// <summary>
	/// This class contains static read-only properties that describe the current operating system 
	/// environment in which an application is running (paths, versions, etc.).
	/// </summary>
	public static class Environment
	{
		/// <summary>
		/// This runs during type initialization. An unsupported version throws there, so the first
		/// use of any member of this class fails with TypeInitializationException.
		/// </summary>
		private static bool GetIsValidOsVersion()
		{
			if (!GetIsValidOperatingSystemVersion(System.Environment.OSVersion, IsWindowsServer))
				throw new InvalidOperationException();

			return true;
		}

		private static bool GetIsWindowsServer()
		{
			return OS.IsWindowsServer();
		}

		private static readonly bool s_isWindowsServer = GetIsWindowsServer();

		// Initialized after s_isWindowsServer, which the validation reads.
		private static readonly bool s_osVersionValidated = GetIsValidOsVersion();

		/// <summary>
		/// Gets the current machine's OS version is considered a Windows Server 
		/// </summary>
		public static bool IsWindowsServer
		{
			get { return s_isWindowsServer; }
		}

		/// <summary>
		/// Gets whether this machine's OS version is valid/supported by the client
		/// </summary>
		public static bool IsValidOsVersion
		{
			get { return s_osVersionValidated; }
		}

		/// <summary>
		/// Check if the OS version is valid against the client's requirements 
		/// </summary>
		/// <remarks>
		/// Marked internal for testing purposes
		/// </remarks>
		internal static bool GetIsValidOperatingSystemVersion(OperatingSystem osVersion, bool isWindowsServer)
		{
			// Only the NT platform qualifies.
			if (osVersion.Platform != System.PlatformID.Win32NT)
				return false;
			// Old OS mapping from https://msdn.microsoft.com/en-us/library/windows/desktop/ms724832(v=vs.85).aspx
			if (osVersion.Version.Major < 6)
				return false; // Before Windows Vista.
			if (osVersion.Version.Major == 6 && osVersion.Version.Minor < 1)
				return false; // Before Windows 7
			// Earliest supported version: 6.1 - Windows 7. Server 2008
			// (Mostly to match VAULTWIN-43001)
			// Additionally Windows Server 2012 and 2012 server R2 won't report in as the full version they are since the OS was configured to 8.2, in registry is 6.2 so we check for that ... for now
			if (isWindowsServer && osVersion.Version.Major == 6 && osVersion.Version.Minor < 3) // Older than Server 2012. 
				return false;

			// Examples: 6.1 workstation passes, 6.2 server fails, 6.3 server passes, and 10.0
			// passes for either.
			return true;
		}

		/// <summary>
		/// Retrieves a string from the HKLM regitry
		/// </summary>
		/// <param name="path">The registry path</param>
		/// <param name="key">The key name or empty string to get the default value. Registry::GetValue will see empty string as null.</param>
		/// <returns>The string value found at that key, or empty string if not successful</returns>
		public static string GetStringFromRegistryLocalMachine(string path, string key)
		{
			try
			{
				// The key is opened read-only. A missing key gives an empty string.
				using RegistryKey pKey = Registry.LocalMachine.OpenSubKey(path);

				if (pKey == null) return "";

				// A missing value returns null here, and GetOperatingSystemFriendlyName treats
				// null and empty alike. A non-string value fails the cast and ends in the catch.
				return (string)pKey.GetValue(key);
			}
			catch (Exception)
			{
				// we don't care what the issue was, so gobble up all exceptions as we'll return
				// an empty string which is indicative of no key found & not a system error
				return "";
			}
		}

		public static string GetOperatingSystemFriendlyName()
		{
			string osName = GetStringFromRegistryLocalMachine(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName");
			if (!string.IsNullOrWhiteSpace(osName))
			{
				// For example, "Windows 10 Pro" becomes "Microsoft Windows 10 Pro". A name already
				// starting with Microsoft, in any case, is left unchanged.
				return (osName.StartsWith("Microsoft", StringComparison.OrdinalIgnoreCase) ? "" : "Microsoft ") + osName;
			}

			return "";
		}

		const string _fusionKey = @"SOFTWARE\Microsoft\Fusion";

		/// <summary>
		/// This will check the the machine for Fusion Logging.
		/// </summary>
		/// <returns>Is Fusion Logging enabled.</returns>
		public static bool IsAssemblyBindingFusionLoggingEnabled()
		{
			try
			{
				// A missing key or value reads as 0, and any nonzero value among the three counts
				// as enabled.
				var enableLog = RegistryUtils.ReadLocalMachineRegistryDWord(_fusionKey, "EnableLog", 0);
				var logFailures = RegistryUtils.ReadLocalMachineRegistryDWord(_fusionKey, "LogFailures", 0);
				var forceLog = RegistryUtils.ReadLocalMachineRegistryDWord(_fusionKey, "ForceLog", 0);

				return enableLog != 0 || logFailures != 0 || forceLog != 0;
			}
			catch (SecurityException)
			{
				// Without rights to read HKLM, this reports logging as disabled.
				return false;
			}
		}
	}
}
