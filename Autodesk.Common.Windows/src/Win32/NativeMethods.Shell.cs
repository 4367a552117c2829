/*
 * P/Invoke declarations for shell32 calls on special folders, change notifications, tray icon
 * bounds and the app bar, plus gdi32 DeleteObject. Their enum and struct parameters come from
 * WindowsConstants and WindowsStructs. Taskbar calls SHAppBarMessage with GetTaskbarPos and then
 * GetState, passing the same APPBARDATA to both.
 */
using System;
using System.Runtime.InteropServices;

namespace Autodesk.Common.Windows.Win32
{
    public static partial class NativeMethods
    {
        /// <summary>
        /// Shell functions of shell32.dll.
        /// </summary>
        public static class Shell
        {
            [DllImport("shell32.dll")]
            public static extern int SHGetSpecialFolderLocation(IntPtr hwndOwner, WindowsConstants.SpecialFolderId nFolder, out IntPtr ppidl);

            [DllImport("shell32.dll")]
            public static extern void SHChangeNotify(WindowsConstants.ShellChangeNotifyEvent wEventId, WindowsConstants.ShellChangeNotifyFlags uFlags, IntPtr dwItem1, IntPtr dwItem2);

            /// <summary>
            /// Binds the same export as the declaration above, but passes the two items as Unicode
            /// strings, which fits the Path flag; the IntPtr form fits IdList.
            /// </summary>
            [DllImport("shell32.dll", EntryPoint = "SHChangeNotify", CharSet = CharSet.Unicode)]
            public static extern void SHChangeNotifyW(WindowsConstants.ShellChangeNotifyEvent wEventId, WindowsConstants.ShellChangeNotifyFlags uFlags, string dwItem1, string dwItem2);

            [DllImport("shell32.dll")]
            public static extern int Shell_NotifyIconGetRect(ref WindowsStructs.NOTIFYICONIDENTIFIER identifier, out WindowsStructs.RECT iconLocation);

            [DllImport("shell32.dll")]
            public static extern IntPtr SHAppBarMessage(WindowsConstants.AppBarMessage dwMessage, ref WindowsStructs.APPBARDATA pData);
        }

        /// <summary>
        /// GDI object functions of gdi32.dll.
        /// </summary>
        public static class Memory
        {
            [DllImport("gdi32.dll", SetLastError = true)]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool DeleteObject(IntPtr hObject);
        }
    }
}
