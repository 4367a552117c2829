namespace Comet.Common.Utilities.IO
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Provides a disposable wrapper around an instance of a <see cref="Task"/>.
    /// </summary>
    public interface IOverlappedAsync : IDisposable
    {
        /// <summary>
        /// Gets a task associated with a low level operation (such as overlapped IO).
        /// </summary>
        Task Task { get; }
    }
}
