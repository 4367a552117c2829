using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Comet.Common.Utilities.General
{
    /// <summary>Class used to easily wrap usinged lines with Stopwatch start/stop behavior.</summary>
    public sealed class StopwatchStartAndStop : IDisposable
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="StopwatchStartAndStop" /> class.
        /// </summary>
        /// <param name="stopwatch">The stopwatch.</param>
        public StopwatchStartAndStop(Stopwatch stopwatch)
        {
            _stopwatch = stopwatch ?? throw new ArgumentNullException(nameof(stopwatch));
            // Starts on construction, so the timing covers the using block; a stopwatch already
            // running keeps its earlier time.
            Stopwatch.Start();
        }

        /// <summary>Gets the stopwatch.</summary>
        public Stopwatch Stopwatch => _stopwatch;

        private readonly Stopwatch _stopwatch;

        /// <summary>Stops the stopwatch</summary>
        public void Dispose()
        {
            // Stop does not reset, so reusing the stopwatch accumulates time.
            Stopwatch.Stop();
            GC.SuppressFinalize(this);
        }
    }
}
