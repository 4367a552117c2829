using System.Diagnostics.CodeAnalysis;

namespace Comet.Common.Contracts.FileSystem.Common
{
    /// <summary>
    /// This resolution determines what operation to perform when an incomplete task is detected (for example, when
    /// an upload or download had been interrupted).
    /// </summary>
    public enum IncompleteTaskResolution
    {
        /// <summary>Unknown resolution - indicates a programming error</summary>
        Unknown,

        /// <summary>Perform the action (upload, download, etc.)</summary>
        Perform,

        /// <summary>Cancel the action (upload, download, etc.)</summary>
        Cancel,

        /// <summary>Enqueue the action (upload, download, etc.)</summary>
        Enqueue
    }
}
