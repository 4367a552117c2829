using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Autodesk.Common.Windows.Win32;

namespace Autodesk.Common.Windows.Security
{
    /// <summary>
    /// This class defines all of our native calls to determine the various states the
    /// given user is in when it comes to UAC.
    /// </summary>
    public static class Uac
    {
        /// <summary>
        /// Gets whether or not the execution user context is currently a member of the Administrators
        /// group.
        /// </summary>
        /// <returns>TRUE if in administrators; FALSE otherwise</returns>
        public static bool IsRunningAsAdmin()
        {
            // This checks the role on the current token, so with UAC on, a filtered admin token
            // reports false. IsUserInAdminGroup checks the linked token instead.
            var user = WindowsIdentity.GetCurrent();
            if (user == null)
            {
                return false;
            }

            var principal = new WindowsPrincipal(user);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Gets whether or not UAC is enabled on the host machine..
        /// </summary>
        /// <returns>TRUE if UAC is enabled, FALSE otherwise.</returns>
        public static bool IsUacEnabled()
        {
            // UAC is present on Windows and Windows Server 2008 and later.
            using (var uacRegistryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Policies\System"))
            {
                // The key is assumed to exist. If OpenSubKey returns null, the call throws
                // NullReferenceException. Only an int value of 1 counts as enabled, so a missing
                // value or any other type gives false.
                var enableLua = uacRegistryKey.GetValue("EnableLUA");
                if (enableLua != null)
                {
                    return enableLua.Equals(1);
                }

                return false;
            }
        }

        /// <summary>
        /// Gets whether or not the code is running in an elevated context..
        /// </summary>
        /// <returns>TRUE if context is elevated, FALSE otherwise.</returns>
        public static bool IsProcessElevated()
        {
            var elevated = false;
            WindowsConstants.SafeTokenHandle accessToken = null;
            var cbTokenIL = 0;
            var pTokenIL = IntPtr.Zero;

            try
            {
                if (!NativeMethods.Security.OpenProcessToken(System.Diagnostics.Process.GetCurrentProcess().Handle, (uint)WindowsConstants.TokenAccessFlags.TOKEN_QUERY, out accessToken))
                {
                    throw new Win32Exception();
                }

                // TOKEN_ELEVATION is fixed size, so one call with an exactly sized buffer is
                // enough.
                cbTokenIL = Marshal.SizeOf(typeof(WindowsConstants.TOKEN_ELEVATION));
                pTokenIL = Marshal.AllocHGlobal(cbTokenIL);

                if (pTokenIL == IntPtr.Zero)
                {
                    throw new Win32Exception();
                }

                if (!NativeMethods.Security.GetTokenInformation(accessToken, WindowsConstants.TOKEN_INFORMATION_CLASS.TokenElevation, pTokenIL, cbTokenIL, out cbTokenIL))
                {
                    throw new Win32Exception();
                }

                var elevation = (WindowsConstants.TOKEN_ELEVATION)Marshal.PtrToStructure(pTokenIL, typeof(WindowsConstants.TOKEN_ELEVATION));
                // Any nonzero TokenIsElevated counts as elevated.
                elevated = (elevation.TokenIsElevated != 0);
            }
            finally
            {
                // Centralized cleanup for all allocated resources.
                if (accessToken != null)
                {
                    accessToken.Close();
                    accessToken = null;
                }

                if (pTokenIL != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pTokenIL);
                    pTokenIL = IntPtr.Zero;
                    cbTokenIL = 0;
                }
            }

            // On any failure a Win32Exception propagates, so false is never returned in place of
            // an error.
            return elevated;
        }

        /// <summary>
        /// Gets whether or not the code is running with the user who's in the
        /// builtin Administrators group.
        /// </summary>
        /// <returns>TRUE if in org; FALSE otherwise.</returns>
        public static bool IsUserInAdminGroup()
        {
            var admin = false;
            WindowsConstants.SafeTokenHandle unfilteredTokenHandle = null, filteredTokenHandle = null;

            var pElevationType = IntPtr.Zero;
            var pLinkedToken = IntPtr.Zero;
            var cbSize = 0;

            try
            {
                if (!NativeMethods.Security.OpenProcessToken(System.Diagnostics.Process.GetCurrentProcess().Handle, (uint)(WindowsConstants.TokenAccessFlags.TOKEN_QUERY | WindowsConstants.TokenAccessFlags.TOKEN_DUPLICATE), out unfilteredTokenHandle))
                {
                    throw new Win32Exception();
                }

                // Windows Server 2003 and Windows XP: The TokenElevationType and TokenLinkedToken values are not supported until Windows Vista and Windows Server 2008.
                if (Environment.OSVersion.Version.Major >= 6)
                {
                    // TOKEN_ELEVATION_TYPE is read as a 32-bit value.
                    cbSize = sizeof(uint);
                    pElevationType = Marshal.AllocHGlobal(cbSize);

                    if (pElevationType == IntPtr.Zero)
                    {
                        throw new Win32Exception();
                    }

                    if (!NativeMethods.Security.GetTokenInformation(unfilteredTokenHandle, WindowsConstants.TOKEN_INFORMATION_CLASS.TokenElevationType, pElevationType, cbSize, out cbSize))
                    {
                        throw new Win32Exception();
                    }

                    // A limited token means UAC has split the logon. The full admin token is the
                    // linked token, so group membership is checked against that one.
                    if (Marshal.ReadInt32(pElevationType) == (int)WindowsConstants.TOKEN_ELEVATION_TYPE.TokenElevationTypeLimited)
                    {
                        // TokenLinkedToken returns a single handle, so the buffer is the size of a
                        // pointer.
                        cbSize = IntPtr.Size;
                        pLinkedToken = Marshal.AllocHGlobal(cbSize);
                        if (pLinkedToken == IntPtr.Zero)
                        {
                            throw new Win32Exception();
                        }

                        if (!NativeMethods.Security.GetTokenInformation(unfilteredTokenHandle, WindowsConstants.TOKEN_INFORMATION_CLASS.TokenLinkedToken, pLinkedToken, cbSize, out cbSize))
                        {
                            throw new Win32Exception();
                        }

                        // The SafeTokenHandle takes ownership of the linked handle, and it is
                        // closed in the finally block.
                        filteredTokenHandle = new WindowsConstants.SafeTokenHandle(Marshal.ReadIntPtr(pLinkedToken));
                    }
                }

                // CheckTokenMembership requires an impersonation token. If we just got a linked token,
                // it will already be an impersonation token.  Otherwise, we need to duplicate our token to get
                // an impersonation token.
                if (filteredTokenHandle == null)
                {
                    // If DuplicateToken fails, an exception is thrown
                    if (!NativeMethods.Security.DuplicateToken(unfilteredTokenHandle, WindowsConstants.SECURITY_IMPERSONATION_LEVEL.SecurityIdentification, out filteredTokenHandle))
                    {
                        throw new Win32Exception();
                    }
                }

                // The WindowsIdentity is used only for the role check below, and disposed after it.
                using var identity = new WindowsIdentity(filteredTokenHandle.DangerousGetHandle());
                var principal = new WindowsPrincipal(identity);

                admin = principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            finally
            {
                // Centralized cleanup for all allocated resources.
                if (unfilteredTokenHandle != null)
                {
                    unfilteredTokenHandle.Close();
                    unfilteredTokenHandle = null;
                }

                if (filteredTokenHandle != null)
                {
                    filteredTokenHandle.Close();
                    filteredTokenHandle = null;
                }

                if (pElevationType != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pElevationType);
                    pElevationType = IntPtr.Zero;
                }

                if (pLinkedToken != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pLinkedToken);
                    pLinkedToken = IntPtr.Zero;
                }
            }

            return admin;
        }

        /// <summary>
        /// Gets the integrity level of the user who's executing this code.
        /// </summary>
        /// <returns>The integrity level.</returns>
        public static int GetProcessIntegrityLevel()
        {
            // This stays -1 only if an exception is thrown, and then it is never returned.
            var IL = -1;
            WindowsConstants.SafeTokenHandle accessToken = null;
            var cbTokenIL = 0;
            var pTokenIL = IntPtr.Zero;

            try
            {
                if (!NativeMethods.Security.OpenProcessToken(System.Diagnostics.Process.GetCurrentProcess().Handle, (uint)WindowsConstants.TokenAccessFlags.TOKEN_QUERY, out accessToken))
                {
                    throw new Win32Exception();
                }

                // Get the Integrity level.
                if (!NativeMethods.Security.GetTokenInformation(accessToken, WindowsConstants.TOKEN_INFORMATION_CLASS.TokenIntegrityLevel, IntPtr.Zero, 0, out cbTokenIL))
                {
                    var dwErr = Marshal.GetLastWin32Error();
                    if (dwErr != (long)(WindowsConstants.Win32ErrorCodes.ERROR_INSUFFICIENT_BUFFER))
                    {
                        // When the process is run on operating systems prior to Windows
                        // Vista, GetTokenInformation returns FALSE with the
                        // ERROR_INVALID_PARAMETER error code because
                        // TokenIntegrityLevel is not supported on those OS's.
                        throw new Win32Exception(dwErr);
                    }
                }

                // The size is variable, because the label holds a SID.
                pTokenIL = Marshal.AllocHGlobal(cbTokenIL);

                if (pTokenIL == IntPtr.Zero)
                {
                    throw new Win32Exception();
                }

                if (!NativeMethods.Security.GetTokenInformation(accessToken, WindowsConstants.TOKEN_INFORMATION_CLASS.TokenIntegrityLevel, pTokenIL, cbTokenIL, out cbTokenIL))
                {
                    throw new Win32Exception();
                }

                var tokenIL = (WindowsConstants.TOKEN_MANDATORY_LABEL)Marshal.PtrToStructure(pTokenIL, typeof(WindowsConstants.TOKEN_MANDATORY_LABEL));

                // Integrity Level SIDs are in the form of S-1-16-0xXXXX. (e.g. S-1-16-0x1000 stands for low integrity level SID). There is one and only one subauthority.
                IL = Marshal.ReadInt32(NativeMethods.Security.GetSidSubAuthority(tokenIL.Label.Sid, 0));
            }
            finally
            {
                // Centralized cleanup for all allocated resources.
                if (accessToken != null)
                {
                    accessToken.Close();
                    accessToken = null;
                }

                if (pTokenIL != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pTokenIL);
                    pTokenIL = IntPtr.Zero;
                    cbTokenIL = 0;
                }
            }

            return IL;
        }
    }
}
