/*
 * Wraps user32 window calls: closing, raising and restyling windows, reading titles and
 * rectangles, and finding windows by title, dialog parent or owning process. Title searches and
 * the MDI lookups enumerate windows with callbacks that append to a captured list and return true,
 * so each enumeration runs to the end. VisibleWindowExists and CheckForModeless share one
 * CommandData object, whose VisibleWindowCount is reset before each pass and raised for each
 * match. Window styles are read with GetWindowInfo, which needs cbSize set first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using Autodesk.Common.Windows.Win32;

namespace Autodesk.Common.Windows.Win32
{
    public static partial class NativeHelpers
    {
        public static class Windows
        {
            // Window Functions
            public static void CloseWindow(IntPtr windowHandle)
            {
                // SendMessage waits until the target window has handled WM_CLOSE, so the window
                // may prompt or refuse to close before this call returns.
                NativeMethods.Windows.SendMessage(windowHandle, WindowsConstants.WM_Close, IntPtr.Zero, IntPtr.Zero);
            }

            public static void BringToFront(IntPtr windowHandle)
            {
                BringToFront(windowHandle, false);
            }

            public static void BringToFront(IntPtr windowHandle, bool alwaysOnTop)
            {
                // IntPtr.Zero is HWND_TOP, which raises the window above its non-topmost peers
                // without making it topmost; HWND_TOPMOST keeps it above all non-topmost windows.
                IntPtr windowPersistence = alwaysOnTop ? new IntPtr(WindowsConstants.HWND_TOPMOST) : IntPtr.Zero;

                // SetForegroundWindow runs inside the attached-input helper because it can fail
                // from a thread that does not own the current foreground window. The move and
                // resize flags leave position and size alone, so the zero coordinates are ignored
                // and only the Z order changes.
                NativeHelpers.Threading.AttachedThreadInputAction(() =>
                {
                    NativeMethods.Windows.SetForegroundWindow(windowHandle);
                    NativeMethods.Windows.SetWindowPos(windowHandle, windowPersistence, 0, 0, 0, 0, WindowsConstants.SetWindowPosFlags.IgnoreMove | WindowsConstants.SetWindowPosFlags.IgnoreResize);
                });
            }

            public static void HideCloseButton(IntPtr windowHandle)
            {
                IntPtr currentStyle = NativeMethods.Windows.GetWindowLongPtr(windowHandle, WindowsConstants.WindowLongProperties.Style);
                // Clearing WS_SYSMENU removes the window menu and, with it, the close button on
                // the caption; all other style bits are kept.
                uint newStyle = (uint)((int)currentStyle & ~(int)WindowsConstants.WindowStyleFlags.SysMenu);
                NativeMethods.Windows.SetWindowLongPtr(windowHandle, WindowsConstants.WindowLongProperties.Style, new IntPtr(newStyle));
            }

            public static bool IsWindowOpen(string title)
            {
                string[] titles = GetDesktopWindowsTitles();
                if (titles == null)
                    return false;

                // Matching is exact and case-sensitive against the titles of visible, non-empty
                // desktop windows.
                return titles.Contains(title);
            }

            public static Rectangle GetWindowRect(IntPtr windowHandle)
            {
                WindowsStructs.WINDOWINFO windowInfo = new WindowsStructs.WINDOWINFO();
                // cbSize must be set, as for the other callers of GetWindowInfo. If the call
                // fails, the result is an empty rectangle at the origin.
                windowInfo.cbSize = (uint)Marshal.SizeOf(windowInfo);
                NativeMethods.Windows.GetWindowInfo(windowHandle, ref windowInfo);
                return new Rectangle(windowInfo.rcWindow.Left, windowInfo.rcWindow.Top, windowInfo.rcWindow.Width, windowInfo.rcWindow.Height);
            }

            public static IntPtr GetParentDialogWindowHandle(IntPtr windowHandle)
            {
                IntPtr parentDialogHwnd = IntPtr.Zero;

                if (NativeMethods.Windows.IsWindow(windowHandle))
                {
                    // Walks up from the given window through its parents until one has a thick
                    // (resizable) frame; for example, a text box inside a resizable dialog leads
                    // to the dialog itself.
                    for (IntPtr hwnd = windowHandle; hwnd != IntPtr.Zero; hwnd = NativeMethods.Windows.GetParent(hwnd))
                    {
                        WindowsStructs.WINDOWINFO info = new WindowsStructs.WINDOWINFO();
                        info.cbSize = (uint)Marshal.SizeOf(info);
                        NativeMethods.Windows.GetWindowInfo(hwnd, ref info);
                        if (info.dwStyle.HasFlag(WindowsConstants.WindowStyleFlags.ThickFrame))
                        {
                            parentDialogHwnd = hwnd;
                            break;
                        }
                    }

                    // When no resizable ancestor is found, the main window of the owning process
                    // is used instead.
                    if (parentDialogHwnd == IntPtr.Zero)
                    {
                        parentDialogHwnd = NativeHelpers.Threading.GetParentProcessMainWindowHandle(windowHandle);
                    }
                }

                return parentDialogHwnd;
            }

            public static string GetWindowText(IntPtr hWnd)
            {
                StringBuilder windowText = new StringBuilder(255);
                // The returned count excludes the terminator. Setting Length to that count trims
                // the builder to the real title, so the result is an empty string when the window
                // has no title or the call returns 0.
                int chars = NativeMethods.Windows.GetWindowText(hWnd, windowText, windowText.Capacity + 1);
                windowText.Length = chars;
                return windowText.ToString();
            }

            public static void SetWindowText(IntPtr windowHandle, string text)
            {
                NativeMethods.Windows.SetWindowText(windowHandle, text);
            }

            private static string[] GetDesktopWindowsTitles()
            {
                List<string> lstTitles = new List<string>();

                // Keeps only visible windows that have a title. Returning true continues the
                // enumeration over every top-level window on the current desktop.
                NativeMethods.Windows.EnumDelegate pCallBack = delegate(IntPtr hWnd, int lParam)
                    {
                        string text = GetWindowText(hWnd);
                        if (!string.IsNullOrEmpty(text) && NativeMethods.Windows.IsWindowVisible(hWnd))
                        {
                            lstTitles.Add(text);
                        }
                        return true;
                    };

                bool success = NativeMethods.Windows.EnumDesktopWindows(IntPtr.Zero, pCallBack, IntPtr.Zero);
                string[] titles = new string[lstTitles.Count];
                // When the enumeration reports failure, the array keeps the collected length but
                // no titles are copied into it.
                if (success)
                {
                    lstTitles.CopyTo(titles);
                    lstTitles.Clear();
                }
                return titles;
            }

            internal static bool VisibleWindowExists(WindowsStructs.CommandData mcd)
            {
                if (mcd == null)
                    throw new ArgumentNullException("mcd");

                // The count accumulates across callbacks, so it is reset before each enumeration;
                // any match makes the result true.
                mcd.VisibleWindowCount = 0;
                NativeMethods.Windows.EnumWindows(CheckForModeless, ref mcd);
                return (mcd.VisibleWindowCount > 0);
            }

            internal static bool CheckForModeless(IntPtr hwnd, ref WindowsStructs.CommandData mcd)
            {
                if (mcd == null)
                    throw new ArgumentNullException("mcd");

                uint windowProcessId = 0;
                uint threadId = NativeMethods.Threading.GetWindowThreadProcessId(hwnd, out windowProcessId);
                // Counts only windows created by the thread in mcd.ThreadId that also have an
                // owner, such as owned popups. Such a window counts when its owner is
                // mcd.WindowOwnerHandle or when it is visible. Returning true keeps EnumWindows
                // going over all top-level windows.
                if (mcd.ThreadId == threadId)
                {
                    IntPtr ownerWindow = NativeMethods.Windows.GetWindow(hwnd, WindowsConstants.GetWindowType.Owner);
                    if (ownerWindow != IntPtr.Zero)
                    {
                        if ((ownerWindow == mcd.WindowOwnerHandle) || NativeMethods.Windows.IsWindowVisible(hwnd))
                            mcd.VisibleWindowCount++;
                    }
                }
                return true;
            }

            public static IEnumerable<IntPtr> GetChildWindowHandlesForMdiApplication(IntPtr topLevelMdiWindow)
            {
                List<IntPtr> results = new List<IntPtr>();
                WindowHandleWrapper windowActivatedWrapper = new WindowHandleWrapper(IntPtr.Zero);

                // While the wrapper's handle stays zero, every descendant that passes
                // IsTitledWindowCandidate is collected; a non-zero handle makes the filter skip
                // each remaining window. EnumChildWindows visits children of children too, not
                // only direct children.
                NativeMethods.Windows.EnumWindowsProc filterFunction = (windowHandle, data) =>
                {
                    if (windowActivatedWrapper.Handle != IntPtr.Zero)
                        return true;

                    if (!IsTitledWindowCandidate(windowHandle))
                        return true;

                    results.Add(windowHandle);
                    return true;
                };

                NativeMethods.Windows.EnumChildWindows(topLevelMdiWindow, filterFunction, windowActivatedWrapper);
                return results;
            }

            public static IEnumerable<IntPtr> GetWindowHandlesForMdiApplicationWithNoCommonParent(int processId)
            {
                List<IntPtr> results = new List<IntPtr>();
                WindowHandleWrapper windowActivatedWrapper = new WindowHandleWrapper(IntPtr.Zero);

                // The filter applies the same wrapper check and candidate test as the MDI child
                // lookup, but runs over top-level windows.
                NativeMethods.Windows.EnumWindowsProc filterFunction = (windowHandle, data) =>
                {
                    if (windowActivatedWrapper.Handle != IntPtr.Zero)
                        return true;

                    if (!IsTitledWindowCandidate(windowHandle))
                        return true;

                    uint windowProcessId = 0; // We don't care about the threadid
                    NativeMethods.Threading.GetWindowThreadProcessId(windowHandle, out windowProcessId);
                    // Top-level windows of other processes are skipped, so the result holds only
                    // the titled windows of processId.
                    if (processId != (int)windowProcessId)
                        return true;

                    results.Add(windowHandle);
                    return true;
                };

                NativeMethods.Windows.EnumWindows(filterFunction, windowActivatedWrapper);

                return results;
            }

            /// <summary>
            /// A candidate is visible, has a caption and is not a tool window, so palettes and
            /// untitled popups are left out.
            /// </summary>
            private static bool IsTitledWindowCandidate(IntPtr windowHandle)
            {
                const uint WS_EX_TOOLWINDOW = 0x00000080;

                if (!NativeMethods.Windows.IsWindowVisible(windowHandle))
                    return false;

                WindowsStructs.WINDOWINFO info = new WindowsStructs.WINDOWINFO();
                info.cbSize = (uint)Marshal.SizeOf(info);
                NativeMethods.Windows.GetWindowInfo(windowHandle, ref info);
                if (!info.dwStyle.HasFlag(WindowsConstants.WindowStyleFlags.HasCaption))
                    return false;

                if ((info.dwExStyle & WS_EX_TOOLWINDOW) == WS_EX_TOOLWINDOW)
                    return false;

                return true;
            }
        }
    }
}
