using Autodesk.Common.IO;
using Autodesk.Common.Logging;
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Comet.Common.Utilities.IO
{
	/// <summary>
	/// File access control.
	/// </summary>
	public static class AccessControl
	{
		/// <summary>
		/// Allows all users write access to a file.
		/// </summary>
		/// <param name="file">The file.</param>
		/// <param name="logger">The logger.</param>
		public static void AllowAllUsersWriteAccessToFile(FilePath file, ILogger logger)
		{
			// Grants Modify (read, write and delete) to Authenticated Users on this one file only. No inheritance
			// flags are set, so nothing else is affected.
			var configFileSecurity = System.IO.File.GetAccessControl(file.Value);
			var rule = new FileSystemAccessRule(
				new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null),
				FileSystemRights.Modify,
				InheritanceFlags.None,
				PropagationFlags.NoPropagateInherit,
				AccessControlType.Allow);

			// SetAccessRule replaces any existing Allow rule for the same SID rather than adding a
			// second one.
			configFileSecurity.SetAccessRule(rule);
			TrySetAccessControl(file, configFileSecurity, logger);
		}

		/// <summary>
		/// Tries to set access control on a file.
		/// </summary>
		/// <param name="file">The file.</param>
		/// <param name="configFileSecurity">The configuration file security.</param>
		/// <param name="logger">The logger.</param>
		private static void TrySetAccessControl(FilePath file, FileSecurity configFileSecurity, ILogger logger)
		{
			try
			{
				System.IO.File.SetAccessControl(file.Value, configFileSecurity);
			}
			catch (UnauthorizedAccessException e)
			{
				logger?.Log(LogType.Warn, null, null, e, "Unable to set access control on file {Filename}", file.Value);
			}
		}
	}
}
