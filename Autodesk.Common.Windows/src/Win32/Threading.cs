/*
 * Lets the current thread act on the foreground window of another application by briefly sharing
 * its input state, and maps a window to the main window of its process.
 */
using System;
using System.Diagnostics;

namespace Autodesk.Common.Windows.Win32
{
    public static partial class NativeHelpers
    {
        public static class Threading
        {
            /// <summary>
            /// Windows limits which threads may change the foreground window. Attaching this
            /// thread's input to the foreground thread lets action call SetForegroundWindow and
            /// similar functions. When this thread already owns the foreground window, action runs
            /// directly.
            /// </summary>
            internal static void AttachedThreadInputAction(Action action)
            {
                uint foregroundProcessId = 0;
                // GetWindowThreadProcessId returns the thread id and puts the process id in the
                // out value.
                uint foregroundThreadId = NativeMethods.Threading.GetWindowThreadProcessId(NativeMethods.Windows.GetForegroundWindow(), out foregroundProcessId);
                uint currentAppThreadId = NativeMethods.Threading.GetCurrentThreadId();

                if (foregroundThreadId != currentAppThreadId)
                {
                    bool success = NativeMethods.Threading.AttachThreadInput(foregroundThreadId, currentAppThreadId, true);
                    action();
                    // The threads are detached only when the attach succeeded, so a failed attach
                    // leaves no input state to undo.
                    if (success)
                        NativeMethods.Threading.AttachThreadInput(foregroundThreadId, currentAppThreadId, false);
                }
                else
                {
                    action();
                }
            }

            /// <summary>
            /// Returns IntPtr.Zero for an invalid handle. Otherwise it returns the main window of
            /// the process that owns the window, which is also zero when that process has no main
            /// window.
            /// </summary>
            public static IntPtr GetParentProcessMainWindowHandle(IntPtr windowHandle)
            {
                IntPtr parentDialogHwnd = IntPtr.Zero;

                if (NativeMethods.Windows.IsWindow(windowHandle))
                {
                    uint hostProcessId;
                    NativeMethods.Threading.GetWindowThreadProcessId(windowHandle, out hostProcessId);
                    using System.Diagnostics.Process hostProcess = System.Diagnostics.Process.GetProcessById((int)hostProcessId);

                    parentDialogHwnd = hostProcess.MainWindowHandle;
                }

                return parentDialogHwnd;
            }
        }
    }
}
