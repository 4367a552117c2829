/*
 * Sends shell change notifications so that open shell views refresh, and finds where a
 * notification-area icon sits on screen.
 */
using System;
using System.Drawing;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;

namespace Autodesk.Common.Windows.Win32
{
    public static partial class NativeHelpers
    {
        public static class Shell
        {
            /// <summary>
            /// Getting the ID list for the Computer folder and sending an update-directory event
            /// for it makes views of that folder re-read the drive list.
            /// </summary>
            public static void RefreshDrives()
            {
                IntPtr pidl;
                // The ID list from this call is freed once the notification is sent.
                int shhresult = NativeMethods.Shell.SHGetSpecialFolderLocation(IntPtr.Zero, WindowsConstants.SpecialFolderId.MyComputer, out pidl);

                // Any non-negative HRESULT is success. On failure nothing is sent and there is no
                // ID list to free.
                if (shhresult >= 0)
                {
                    NativeMethods.Shell.SHChangeNotify(WindowsConstants.ShellChangeNotifyEvent.UpdateDirectory, WindowsConstants.ShellChangeNotifyFlags.IdList, pidl, IntPtr.Zero);
                    Marshal.FreeCoTaskMem(pidl);
                }
            }

            public static void SendPathDeletedShellNotification(string path)
            {
                // Tells the shell that the item at path was deleted so that open views drop it;
                // the second item argument is not used for this event.
                NativeMethods.Shell.SHChangeNotifyW(WindowsConstants.ShellChangeNotifyEvent.Delete, WindowsConstants.ShellChangeNotifyFlags.Path, path, null);
            }

            public static Rectangle GetNotifyIconRectangle(IntPtr notifyIconOwningWindowHandle, int iconId)
            {
                WindowsStructs.NOTIFYICONIDENTIFIER notifyIconId = new WindowsStructs.NOTIFYICONIDENTIFIER()
                {
                    hWnd = notifyIconOwningWindowHandle,
                    uID = iconId,
                };
                // The shell requires cbSize to equal the struct size before it fills in the
                // rectangle.
                notifyIconId.cbSize = Marshal.SizeOf(notifyIconId);

                int result = NativeMethods.Shell.Shell_NotifyIconGetRect(ref notifyIconId, out WindowsStructs.RECT notifyIconTrayRectangle);
                if (result == 0 || result == 1) // 1 is not treated as an error
                {
                    return new Rectangle(notifyIconTrayRectangle.Left, notifyIconTrayRectangle.Top, notifyIconTrayRectangle.Width, notifyIconTrayRectangle.Height);
                }

                // Any other HRESULT yields Rectangle.Empty, which callers can test to learn that
                // no rectangle was found for the icon.
                return Rectangle.Empty;
            }
        }
    }
}
