using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Autodesk.Common.Logging;
using Autodesk.Extensions;

namespace Comet.Common.Utilities.Hardware
{
    /// <summary>Idle Provider</summary>
    public class IdleProvider : IIdleProvider
    {
        internal struct LASTINPUTINFO
        {
            public uint cbSize;

            public uint dwTime;
        }

        [DllImport("User32.dll", EntryPoint = "GetLastInputInfo")]
        internal static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        private readonly IIdleProviderSettings _idleProviderSettings;
        private readonly ILogger? _logger;

        /// <summary>
        ///     Initializes a new instance of the <see cref="IdleProvider" /> class.
        /// </summary>
        /// <param name="idleProviderSettings">The idle provider settings.</param>
        /// <param name="logger">The logger.</param>
        public IdleProvider(IIdleProviderSettings idleProviderSettings, ILogger? logger)
        {
            Check.IsNotNull(idleProviderSettings, nameof(idleProviderSettings));
            // The logger parameter is nullable but checked as required; the stored logger is a
            // context logger.
            Check.IsNotNull(logger, nameof(logger));
            _idleProviderSettings = idleProviderSettings;
            _logger = logger.CreateContextLogger(new List<string> { nameof(IdleProvider) }, null);
        }

        /// <summary>Gets the idle time.</summary>
        public TimeSpan GetIdleTime()
        {
            var info = new LASTINPUTINFO();
            info.cbSize = (uint)Marshal.SizeOf(info);
            // The return value is ignored; on failure dwTime stays 0 and the idle time becomes the
            // whole tick count.
            GetLastInputInfo(ref info);
            // Unsigned arithmetic stays correct when the tick count wraps around.
            var reading = unchecked((uint)Environment.TickCount - info.dwTime);
            // dwTime is in milliseconds, like the tick count.
            return TimeSpan.FromMilliseconds(reading);
        }

        /// <summary>Determines whether this instance is in an idle state.</summary>
        /// <param name="timeout">timeout</param>
        /// <returns>whether this instance is idle</returns>
        public bool IsIdle(TimeSpan timeout)
        {
            return GetIdleTime() >= timeout;
        }

        /// <summary>Determines whether this instance is in an idle state.</summary>
        /// <returns>whether this instance is idle</returns>
        public bool IsIdle()
        {
            // A disabled provider always reports not idle, whatever the threshold.
            if (!_idleProviderSettings.IdleEnabled)
            {
                _logger?.Log(LogType.Info, new List<string>{nameof(IdleProvider)}, null, "Idle provider disabled. Returning 'not idle'.");
                return false;
            }

            return IsIdle(_idleProviderSettings.IdleTimeThreshold);
        }
    }
}
