/*
 * Exposes window enumeration, lookup of a window's owning process, and timed message sending as
 * instance methods, with a delegate for the enumeration callback.
 */
using System;

namespace Comet.Common.Utilities.Process;

public interface INativeProcessMethods
{
    delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

    bool EnumWindows(EnumWindowsProc callback, IntPtr lParam);
    uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);
    IntPtr SendMessageTimeout(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam, uint flags, uint timeoutMs, out IntPtr result);
}
