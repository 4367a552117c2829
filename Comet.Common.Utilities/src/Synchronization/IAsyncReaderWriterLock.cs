namespace Comet.Common.Utilities.Synchronization
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Defines a contract for an asynchronous-aware reader/writer lock.
    /// </summary>
    public interface IAsyncReaderWriterLock
    {
        /// <summary>
        /// Gets the unique identifier for this instance.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Asynchronously obtains a lock for reading that may be released
        /// by disposing.
        /// </summary>
        /// <param name="cancellationToken">
        /// A token that can be used to opt in to canceling the acquisition operation.
        /// </param>
        /// <returns>A task that completes when the lock has been required. The task produces
        /// a disposable which may be disposed to release the lock.</returns>
        Task<IDisposable> ReaderLockAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Asynchronously obtains a lock for writing that may be released
        /// by disposing.
        /// </summary>
        /// <param name="cancellationToken">
        /// A token that can be used to opt in to canceling the acquisition operation.
        /// </param>
        /// <returns>A task that completes when the lock has been required. The task produces
        /// a disposable which may be disposed to release the lock.</returns>
        Task<IDisposable> WriterLockAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Obtains a lock for reading that may be released by disposing.
        /// </summary>
        /// <param name="cancellationToken">
        /// A token that can be used to opt in to canceling the acquisition operation.
        /// </param>
        /// <returns>A disposable which may be disposed to release the lock.</returns>
        IDisposable ReaderLock(CancellationToken cancellationToken);

        /// <summary>
        /// Obtains a lock for writing that may be released by disposing.
        /// </summary>
        /// <param name="cancellationToken">
        /// A token that can be used to opt in to canceling the acquisition operation.
        /// </param>
        /// <returns>A disposable which may be disposed to release the lock.</returns>
        IDisposable WriterLock(CancellationToken cancellationToken);
    }
}
