/*
 * Shows the Windows credential prompt through a native wrapper and turns a successful answer into
 * a NetworkCredential whose password is held in a read-only SecureString. The flags ask for
 * generic credentials, do not persist them, and accept a password-only entry. Any result other
 * than NO_ERROR, such as a cancelled dialog, gives null.
 */
using System;
using System.Globalization;
using System.Net;
using System.Runtime.InteropServices;
using System.Security;

namespace Comet.Common.Utilities.Dialogs
{
	public static class Credentials
	{
		public static ICredentials PromptForCredentials(
			string caption,
			string message,
			string userName,
			string targetName,
			IntPtr parentHwnd
			)
		{
			// Validate and populate parameters
			var credinfo = new NativeMethods.CreduiInfo
			{
				pszCaptionText = caption,
				pszMessageText = message
			};
			// These buffer capacities match the sizes passed to the prompt call below, so change
			// both together.
			var usernameBuilder = new System.Text.StringBuilder(userName, 513);
			var passwordBuilder = new System.Text.StringBuilder(256);
			var save = Convert.ToInt32(false, CultureInfo.InvariantCulture);
			// The native call needs cbSize set to the marshalled size of the struct.
			credinfo.cbSize = Marshal.SizeOf(credinfo);
			credinfo.hwndParent = parentHwnd;

			// Add flags according to new parameters
			var nativeFlags = NativeMethods.CreduiFlags.DO_NOT_PERSIST;
			nativeFlags |= NativeMethods.CreduiFlags.GENERIC_CREDENTIALS;
			nativeFlags |= NativeMethods.CreduiFlags.PASSWORD_ONLY_OK;

			var result = NativeMethods.CredUIPromptForCredentials(
				ref credinfo,
				targetName,
				IntPtr.Zero,
				0,
				usernameBuilder,
				513,
				passwordBuilder,
				256,
				ref save,
				nativeFlags);

			ICredentials credentials = null;
			if (result == NativeMethods.CredUiReturnCodes.NO_ERROR)
			{
				var username = usernameBuilder.ToString();
				var password = new SecureString();
				for (var i = 0; i < passwordBuilder.Length; i++)
				{
					password.AppendChar(passwordBuilder[i]);
					// Each copied character is zeroed in the builder so the plain-text password
					// does not stay there.
					passwordBuilder[i] = '\0';
				}
				password.MakeReadOnly();
				credentials = new NetworkCredential(username, password);
			}

			return credentials;
		}
	}
}
