/*
 * Sequential-layout copies of the Windows structures that the shell calls fill or read, so their
 * field order must match the native definitions.
 */
using System;
using System.Runtime.InteropServices;

namespace Autodesk.Common.Windows.Win32
{
    /// <summary>
    /// Structures of the Windows API that the native calls take.
    /// </summary>
    public static class WindowsStructs
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            /// <summary>
            /// Derived from the edges: a rectangle from Left 0 to Right 1920 has Width 1920.
            /// Taskbar builds its Size from these two values.
            /// </summary>
            public int Width => Right - Left;

            public int Height => Bottom - Top;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct NOTIFYICONIDENTIFIER
        {
            public int cbSize;
            public IntPtr hWnd;
            public int uID;
            public Guid guidItem;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct APPBARDATA
        {
            /// <summary>
            /// Must hold the marshaled size before the call; Taskbar sets it with Marshal.SizeOf.
            /// </summary>
            public int cbSize;
            public IntPtr hWnd;
            public uint uCallbackMessage;
            public uint uEdge;
            public RECT rc;
            public IntPtr lParam;
        }
    }
}
