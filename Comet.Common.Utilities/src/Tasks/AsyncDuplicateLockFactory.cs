/*
 * Builds per-key async locks and the reference counters they store. Each CreateAsyncDuplicateLock
 * call gets its own fresh dictionary, so keys are never shared between lock instances. The logger
 * is passed through unchecked, and a null logger makes the lock constructor throw.
 */
using System.Threading;
using Autodesk.Common.Logging;

namespace Comet.Common.Utilities.Tasks
{
	public sealed class AsyncDuplicateLockFactory: IAsyncDuplicateLockFactory
    {
        private readonly ILogger _logger;

		public AsyncDuplicateLockFactory(ILogger logger)
        {
            _logger = logger;
		}

        public IAsyncDuplicateLock<T> CreateAsyncDuplicateLock<T>()
        {
            IConcurrentDictionaryWrapper<T, IImmutableRefCounter<SemaphoreSlim>> concurrentDictionaryWrapper =
                new ConcurrentDictionaryWrapper<T, IImmutableRefCounter<SemaphoreSlim>>();

            return new AsyncDuplicateLock<T>(this, _logger, concurrentDictionaryWrapper);
        }

        /// <summary>
        /// Creates an ImmutableRefCounter object holding the given object and reference count.
        /// </summary>
        public IImmutableRefCounter<T> CreateRefCounter<T>(T obj, int refCount)
        {
            return new ImmutableRefCounter<T>(obj, refCount);
		}
    }
}
