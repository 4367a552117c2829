using System;

namespace Comet.Common.Utilities
{
    /// <summary>
    /// Interface for wrapping System
    /// </summary>
    public interface ISystem
    {
        /// <summary>
        /// Abstracted so tests can control the current time.
        /// </summary>
        DateTime DateTimeNow { get; }

        Uri CreateUri(string uriString, UriKind uriKind);
    }
}
