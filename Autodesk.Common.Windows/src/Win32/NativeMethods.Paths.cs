/*
 * P/Invoke declarations for kernel32 path conversion and device name lookup; each writes its text
 * into a StringBuilder the caller supplies, with the buffer size given in characters because
 * CharSet is Unicode.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Autodesk.Common.Windows.Win32
{
    public static partial class NativeMethods
    {
        /// <summary>
        /// Path functions of kernel32.dll.
        /// </summary>
        public static class Paths
        {
            /// <summary>
            /// SetLastError lets a caller read the reason for a zero return with
            /// Marshal.GetLastWin32Error.
            /// </summary>
            [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern uint GetShortPathName(string lpszLongPath, StringBuilder lpszShortPath, int cchBuffer);

            [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern uint GetLongPathName(string lpszShortPath, StringBuilder lpszLongPath, int cchBuffer);

            [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern uint QueryDosDevice(string lpDeviceName, StringBuilder lpTargetPath, int ucchMax);
        }
    }
}
