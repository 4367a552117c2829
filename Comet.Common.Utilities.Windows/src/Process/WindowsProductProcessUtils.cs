/*
 * Asks the current session's tray application processes to close, and waits for them to exit.
 * ProcessWrapper presents a System.Diagnostics.Process through IProcess.
 * WindowsProductProcessUtils works only through IProcessMethods and INativeProcessMethods. It
 * sends each top-level window of the target processes an end-session query, then polls the process
 * list until the processes are gone or the timeout runs out.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.Extensions;
using Comet.Common.Contracts;
using Comet.Common.Contracts.Interfaces;
using Comet.Common.Utilities.Exceptions;

namespace Comet.Common.Utilities.Process
{
    using static INativeProcessMethods;

    /// <summary>
    /// Forwards each IProcess member to the wrapped process; a null process is rejected when the
    /// wrapper is built.
    /// </summary>
    internal sealed class ProcessWrapper : IProcess
    {
        private readonly System.Diagnostics.Process _process;

        public ProcessWrapper(System.Diagnostics.Process process)
        {
            Check.IsNotNull(process, nameof(process));
            _process = process;
        }
        public string ProcessName => _process.ProcessName;
        public nint MainWindowHandle => _process.MainWindowHandle;
        public int Id => _process.Id;
        public int SessionId => _process.SessionId;
        public ProcessStartInfo StartInfo => _process.StartInfo;

        public void Kill()
        {
            _process.Kill();
        }
    }

    internal static class ProcessExtensions
    {
        public static IProcess ToIProcess(this System.Diagnostics.Process p)
        {
            return new ProcessWrapper(p);
        }
    }

    public sealed class WindowsProductProcessUtils : IWindowsProductProcessUtils
    {
        private const uint WM_QUERYENDSESSION = 0x0011;
        private const int ENDSESSION_CLOSEAPP = 1;
        private const uint SMTO_NORMAL = 0x0000;
        private const uint SMTO_ABORTIFHUNG = 0x0002;
        private const string TrayApplicationProcessName = "DesktopConnector.Applications.Tray";
        private readonly IProcessMethods _processMethods;
        private readonly INativeProcessMethods _nativeProcessMethods;

        public WindowsProductProcessUtils(IProcessMethods processMethods, INativeProcessMethods nativeProcessMethods)
        {
            _processMethods = processMethods ?? throw new ArgumentNullException(nameof(processMethods));
            _nativeProcessMethods = nativeProcessMethods ?? throw new ArgumentNullException(nameof(nativeProcessMethods));
        }

        public async Task TryShutdownProductGracefullyAsync(TimeSpan timeout)
        {
            // Only processes in the caller's session are targeted, so copies running for other
            // logged-on sessions are left alone; IsProductRunning applies the same filter.
            var currentSessionId = _processMethods.GetCurrentProcess().SessionId;
            var productProcesses = _processMethods.GetProcessesByName(TrayApplicationProcessName)
                .Where(p => p.SessionId == currentSessionId)
                .ToArray();
            var targetPids = productProcesses.Select(p => p.Id).ToHashSet();
            // Called once per top-level window; windows owned by any process outside targetPids
            // are skipped.
            EnumWindowsProc callback = (windowHandle, _) =>
            {
                _nativeProcessMethods.GetWindowThreadProcessId(windowHandle, out uint pid);
                if (targetPids.Contains((int)pid))
                {
                    // The same timeout is used for each window's send and again for the polling
                    // wait, so several windows can make the whole call take longer than timeout.
                    _nativeProcessMethods.SendMessageTimeout(
                        windowHandle,
                        WM_QUERYENDSESSION,
                        IntPtr.Zero,
                        new IntPtr(ENDSESSION_CLOSEAPP),
                        SMTO_NORMAL | SMTO_ABORTIFHUNG,
                        (uint)timeout.TotalMilliseconds,
                        out _);
                }
                // Returning true keeps the enumeration going until every window has been visited.
                return true;
            };

            _nativeProcessMethods.EnumWindows(callback, IntPtr.Zero);
            var sw = Stopwatch.StartNew();
            var isRunning = true;
            // isRunning starts true, so a zero timeout skips the loop and throws at once. A
            // 1-second timeout allows about four 250 ms checks.
            while (sw.Elapsed < timeout && isRunning)
            {
                // NOTE: Give time for the application to handle the close message
                await Task.Delay(250).ConfigureAwait(false);
                isRunning = IsProductRunning();
            }

            if (isRunning)
            {
                throw new ProductRunningException(TrayApplicationProcessName);
            }
        }

        /// <summary>
        /// Re-queries the process list on every call rather than reusing the processes found at the
        /// start.
        /// </summary>
        private bool IsProductRunning()
        {
            var currentSessionId = _processMethods.GetCurrentProcess().SessionId;
            return _processMethods.GetProcessesByName(TrayApplicationProcessName)
                .Any(p => p.SessionId == currentSessionId);
        }
    }
}
