namespace Comet.Common.Utilities.Synchronization
{
    using System;

    /// <summary>
    /// Provides a contract for creating synchronization objects if not defined in a supported framework runtime.
    /// </summary>
    public interface ISynchronizationFactory
    {
        /// <summary>
        /// Creates a mutex.
        /// </summary>
        /// <param name="initiallyOwned">
        /// <see langword="true" /> to obtain initial ownership of the mutex; otherwise, <see langword="false" />.
        /// Available for unnamed mutex objects only. Must be set to <see langword="false" /> if a named mutex is obtained.
        /// </param>
        /// <param name="name">
        /// The name of the mutex, or <see langword="null" /> to create an unnamed mutex.
        /// Can include the local prefix.
        /// </param>
        /// <param name="createdNew">
        /// When this method returns, contains a Boolean value that is true if the calling thread
        /// was granted initial ownership of the mutex, or <see langword="false" /> if the
        /// calling thread created a named mutex but did not obtain initial ownership of the mutex.
        /// <see langword="false" /> if a named mutex already existed. This parameter is treated
        /// as uninitialized; it must be supplied by the caller.
        /// </param>
        /// <returns>A disposable representing the mutex.</returns>
        IDisposable CreateMutex(bool initiallyOwned, string name, out bool createdNew);

        /// <summary>
        /// Creates a lock that permits synchronous access as well as asynchronous acquisition.
        /// </summary>
        /// <returns>
        /// A resource lock for exiting and requiring the resource.
        /// </returns>
        IAsyncLock CreateAsyncLock();

        /// <summary>
        /// Creates a reader/writer lock that permits asynchronous acquisition.
        /// </summary>
        /// <returns>A reader writer synchronization lock.</returns>
        IAsyncReaderWriterLock CreateAsyncReaderWriterLock();

        /// <summary>
        /// Creates a resource locker.
        /// </summary>
        /// <typeparam name="T">The type of resource to require.</typeparam>
        /// <param name="resourceFactoryFunc">The resource factory function.</param>
        /// <param name="loggingName">Name of the logging.</param>
        /// <returns>A resource locker prepared to utilized a specifid resource.</returns>
        IResourceLocker<T> CreateResourceLocker<T>(Func<T> resourceFactoryFunc, string? loggingName = null);

        /// <summary>
        /// Creates a resource locker.
        /// </summary>
        /// <typeparam name="T">The type of resource to require.</typeparam>
        /// <param name="resourceFactoryFunc">The resource factory function.</param>
        /// <param name="loggingName">Name of the logging.</param>
        /// <returns>A resource locker prepared to utilized a specifid resource.</returns>
        IResourceLocker<T> CreateResourceLocker<T>(Func<IDisposable, T> resourceFactoryFunc, string? loggingName = null);

        /// <summary>
        /// Creates a reader/writer resource locker.
        /// </summary>
        /// <typeparam name="TReader">The type of the reader.</typeparam>
        /// <typeparam name="TWriter">The type of the writer.</typeparam>
        /// <param name="resourceFactoryFunc">The resource factory function.</param>
        /// <param name="loggingName">The logging name.</param>
        /// <returns>A synchronized reader / writer implementation of a resource locker.</returns>
        IReaderWriterResourceLocker<TReader, TWriter> CreateReaderWriterResourceLocker<TReader, TWriter>(Func<TWriter> resourceFactoryFunc, string? loggingName = null)
            where TWriter : TReader;

        /// <summary>
        /// Creates a reader/writer resource locker.
        /// </summary>
        /// <typeparam name="TReader">The type of the reader.</typeparam>
        /// <typeparam name="TWriter">The type of the writer.</typeparam>
        /// <param name="resourceFactoryFunc">The resource factory function.</param>
        /// <param name="loggingName">The logging name.</param>
        /// <returns>A synchronized reader / writer implementation of a resource locker.</returns>
        IReaderWriterResourceLocker<TReader, TWriter> CreateReaderWriterResourceLocker<TReader, TWriter>(Func<IDisposable, TWriter> resourceFactoryFunc, string? loggingName = null)
            where TWriter : TReader;
    }
}
