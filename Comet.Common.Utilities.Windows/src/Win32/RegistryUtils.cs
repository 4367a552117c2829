using Microsoft.Win32;

using System;

namespace Comet.Common.Utilities.Win32
{
	/// <summary>
	/// Reads open keys read-only and return the default for a missing key, a missing value or a
	/// value of the wrong kind. Writes go to HKEY_CURRENT_USER and create the key path first.
	/// </summary>
	public static class RegistryUtils
	{
		/// <summary>
		/// Get the integer value for a specified key in HKEY_LOCAL_MACHINE.
		/// </summary>
		/// <param name="key">Registry key path</param>
		/// <param name="name">Registry key value to retrieve</param>
		/// <param name="defaultValue">Default integer value returned if no value exists.</param>
		/// <returns></returns>
		public static int ReadLocalMachineRegistryDWord(string key, string name, int defaultValue)
		{
			// The result starts at the default, so a missing key returns it unchanged.
			var result = defaultValue;

			// OpenSubKey returns null for a missing key, and using tolerates null. A DWORD unboxes
			// as int, so 0xFFFFFFFF reads as -1. A string or QWORD value throws
			// InvalidCastException and keeps the default.
			using (var regKey = Registry.LocalMachine.OpenSubKey(key, false))
				if (regKey != null)
					try { result = (int)regKey.GetValue(name, defaultValue); }
					catch (InvalidCastException) { }

			return result;
		}

		/// <summary>
		/// Get the integer value for a specified key in HKEY_CURRENT_USER.
		/// </summary>
		/// <param name="key">Registry key path</param>
		/// <param name="name">Registry key value to retrieve</param>
		/// <param name="defaultValue">Default integer value returned if no value exists.</param>
		/// <returns></returns>
		public static int ReadRegistryDWord(string key, string name, int defaultValue)
		{
			var result = defaultValue;

			// This follows the same rules as the HKLM read, but under HKEY_CURRENT_USER.
			using (var regKey = Registry.CurrentUser.OpenSubKey(key, false))
				if (regKey != null)
					try { result = (int)regKey.GetValue(name, defaultValue); }
					catch (InvalidCastException) { }

			return result;
		}

		/// <summary>
		/// Get the integer value for a specified key in HKEY_CURRENT_USER.
		/// </summary>
		/// <param name="key">Registry key path</param>
		/// <param name="name">Registry key value to retrieve</param>
		/// <param name="defaultValue">Default integer value returned if no value exists.</param>
		/// <returns></returns>
		public static Int64 ReadRegistryQWord(string key, string name, Int64 defaultValue)
		{
			Int64 result = defaultValue;

			// Only a QWORD unboxes as Int64. A value stored as DWORD is a boxed int, fails the
			// cast and yields the default.
			using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(key, false))
				if (regKey != null)
					try { result = (Int64)regKey.GetValue(name, defaultValue); }
					catch (InvalidCastException) { }

			return result;
		}

		/// <summary>
		/// Reads the registry value as a string value from HKEY_CURRENT_USER.
		/// </summary>
		/// <param name="key">Registry key path</param>
		/// <param name="name">Registry key value to retrieve</param>
		/// <param name="defaultValue">Default string value returned if no value exists.</param>
		/// <returns></returns>
		public static string ReadRegistryString(string key, string name, string defaultValue)
		{
			var result = defaultValue;

			// An expandable string comes back with its environment variables expanded. A
			// multi-string value fails the cast and keeps the default.
			using (var regKey = Registry.CurrentUser.OpenSubKey(key, false))
				if (regKey != null)
					try { result = (string)regKey.GetValue(name, defaultValue); }
					catch (InvalidCastException) { }

			return result;
		}

		/// <summary>
		/// Writes a DWORD registry value to HKEY_CURRENT_USER.
		/// </summary>
		/// <param name="key">Registry key path</param>
		/// <param name="name">Registry value key of value to write</param>
		/// <param name="value">integer Value to write</param>
		public static void WriteRegistryDWord(string key, string name, int value)
		{
			// The int's bit pattern is stored, so -1 is written as 0xFFFFFFFF.
			using (var regKey = OpenOrCreateSubKey(key))
				regKey.SetValue(name, value, RegistryValueKind.DWord);
		}

		/// <summary>
		/// Writes a QWORD registry value to HKEY_CURRENT_USER.
		/// </summary>
		/// <param name="key">Registry key path</param>
		/// <param name="name">Registry value key of value to write</param>
		/// <param name="value">Value to write</param>
		public static void WriteRegistryQWord(string key, string name, Int64 value)
		{
			using (RegistryKey regKey = OpenOrCreateSubKey(key))
				regKey.SetValue(name, value, RegistryValueKind.QWord);
		}

		/// <summary>
		/// Writes a string registry value to HKEY_CURRENT_USER.
		/// </summary>
		/// <param name="key">Registry key path</param>
		/// <param name="name">Registry value key of value to write</param>
		/// <param name="value">String Value to write</param>
		public static void WriteRegistryString(string key, string name, string value)
		{
			// The value is stored as REG_SZ, so ReadRegistryString reads it back.
			using (var regKey = OpenOrCreateSubKey(key))
				regKey.SetValue(name, value, RegistryValueKind.String);
		}

		/// <summary>
		/// CreateSubKey opens the key writable and creates any missing intermediate keys. Callers
		/// dispose it.
		/// </summary>
		private static RegistryKey OpenOrCreateSubKey(string key)
		{
			return Registry.CurrentUser.CreateSubKey(key);
		}
	}
}
