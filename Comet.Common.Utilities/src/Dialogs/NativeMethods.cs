namespace Comet.Common.Utilities.Dialogs
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Wrappers around desktop provided features.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Wraps CredUIPromptForCredentials Desktop API method.
        /// </summary>
        /// <param name="pUiInfo">pUiInfo parameter.</param>
        /// <param name="pszTargetName">pszTargetName parameter.</param>
        /// <param name="reserved">reserved parameter.</param>
        /// <param name="dwAuthError">dwAuthError parameter.</param>
        /// <param name="pszUserName">pszUserName parameter.</param>
        /// <param name="ulUserNameMaxChars">ulUserNameMaxChars parameter.</param>
        /// <param name="pszPassword">pszPassword parameter.</param>
        /// <param name="ulPasswordMaxChars">ulPasswordMaxChars parameter.</param>
        /// <param name="pfSave">pfSave parameter.</param>
        /// <param name="dwFlags">dwFlags parameter.</param>
        /// <returns>CredUI return code.</returns>
        [DllImport("credui", EntryPoint = "CredUIPromptForCredentialsW", CharSet = CharSet.Unicode)]
        internal static extern CredUiReturnCodes CredUIPromptForCredentials(
            ref CreduiInfo pUiInfo,
            string pszTargetName,
            IntPtr reserved,
            int dwAuthError,
            StringBuilder pszUserName,
            int ulUserNameMaxChars,
            StringBuilder pszPassword,
            int ulPasswordMaxChars,
            ref int pfSave,
            CreduiFlags dwFlags);

        /// <summary>
        /// Desktop API enums, omitted ERROR_NOT_AUTHENTICATED (at least 2 enums use this value).
        /// </summary>
        internal enum CredUiReturnCodes
        {
            /// <summary>
            /// Operation cancelled by the user.
            /// </summary>
            ERROR_CANCELLED = 1223,

            /// <summary>
            /// Buffer too small.
            /// </summary>
            ERROR_INSUFFICIENT_BUFFER = 122,

            /// <summary>
            /// Invalid account name.
            /// </summary>
            ERROR_INVALID_ACCOUNT_NAME = 1315,

            /// <summary>
            /// Invalid flags.
            /// </summary>
            ERROR_INVALID_FLAGS = 1004,

            /// <summary>
            /// Invalid parameter.
            /// </summary>
            ERROR_INVALID_PARAMETER = 87,

            /// <summary>
            /// No such logon session.
            /// </summary>
            ERROR_NO_SUCH_LOGON_SESSION = 1312,

            /// <summary>
            /// Not found.
            /// </summary>
            ERROR_NOT_FOUND = 1168,

            /// <summary>
            /// No error.
            /// </summary>
            NO_ERROR = 0
        }

        /// <summary>
        /// Desktop API enums.
        /// </summary>
        [Flags]
        internal enum CreduiFlags
        {
            /// <summary>
            /// Always show the UI.
            /// </summary>
            ALWAYS_SHOW_UI = 0x80,

            /// <summary>
            /// Username is complete.
            /// </summary>
            COMPLETE_USERNAME = 0x800,

            /// <summary>
            /// Do not persist.
            /// </summary>
            DO_NOT_PERSIST = 0x2,

            /// <summary>
            /// Exclude certificates.
            /// </summary>
            EXCLUDE_CERTIFICATES = 0x8,

            /// <summary>
            /// Expect confirmation.
            /// </summary>
            EXPECT_CONFIRMATION = 0x20000,

            /// <summary>
            /// Generic credentials.
            /// </summary>
            GENERIC_CREDENTIALS = 0x40000,

            /// <summary>
            /// Incorrect password.
            /// </summary>
            INCORRECT_PASSWORD = 0x1,

            /// <summary>
            /// Keep username.
            /// </summary>
            KEEP_USERNAME = 0x100000,

            /// <summary>
            /// Password only.
            /// </summary>
            PASSWORD_ONLY_OK = 0x200,

            /// <summary>
            /// Persist credentials.
            /// </summary>
            PERSIST = 0x1000,

            /// <summary>
            /// Request administrator credentials.
            /// </summary>
            REQUEST_ADMINISTRATOR = 0x4,

            /// <summary>
            /// Require certificate.
            /// </summary>
            REQUIRE_CERTIFICATE = 0x10,

            /// <summary>
            /// Require smart card.
            /// </summary>
            REQUIRE_SMARTCARD = 0x100,

            /// <summary>
            /// Server credential.
            /// </summary>
            SERVER_CREDENTIAL = 0x4000,

            /// <summary>
            /// Show save check box.
            /// </summary>
            SHOW_SAVE_CHECK_BOX = 0x40,

            /// <summary>
            /// Username target credentials.
            /// </summary>
            USERNAME_TARGET_CREDENTIALS = 0x80000,

            /// <summary>
            /// Validate username.
            /// </summary>
            VALIDATE_USERNAME = 0x400
        }

        /// <summary>
        /// Desktop API structure.
        /// </summary>
        internal struct CreduiInfo
        {
            /// <summary>
            /// Size.
            /// </summary>
            public int cbSize;

            /// <summary>
            /// Parent handle.
            /// </summary>
            public IntPtr hwndParent;

            /// <summary>
            /// Message text.
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pszMessageText;

            /// <summary>
            /// Caption text.
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pszCaptionText;

            /// <summary>
            /// Banner.
            /// </summary>
            public IntPtr hbmBanner;
        }
    }
}
