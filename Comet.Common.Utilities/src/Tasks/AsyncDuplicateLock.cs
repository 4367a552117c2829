/*
 * Gives each key its own one-slot semaphore, so callers with the same key run one at a time while
 * different keys proceed in parallel. Entries are immutable reference counters: LockAsync adds or
 * increments one before waiting, and Release swaps in a decremented counter or removes the entry,
 * then frees the semaphore. Each LockAsync needs one matching Release for the same key.
 */
using System;
using Autodesk.Common.Logging;
using System.Threading;
using System.Threading.Tasks;

namespace Comet.Common.Utilities.Tasks
{
    public sealed class AsyncDuplicateLock<T> : IAsyncDuplicateLock<T>
    {
        private readonly IConcurrentDictionaryWrapper<T, IImmutableRefCounter<SemaphoreSlim>> _concurrentDictionaryWrapper;
        private readonly IAsyncDuplicateLockFactory _asyncDuplicateLockFactory;
        private readonly ILogger _logger;
        private const int RetryLimit = 15;
        private const int RetryTimeMS = 2;
        private const string LogPrefix = "[AsyncDuplicateLock] ";

        public AsyncDuplicateLock(IAsyncDuplicateLockFactory asyncDuplicateLockFactory, ILogger logger, IConcurrentDictionaryWrapper<T, IImmutableRefCounter<SemaphoreSlim>> concurrentDictionaryWrapper)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _asyncDuplicateLockFactory = asyncDuplicateLockFactory ?? throw new ArgumentNullException(nameof(asyncDuplicateLockFactory));
            _concurrentDictionaryWrapper = concurrentDictionaryWrapper ?? throw new ArgumentNullException(nameof(concurrentDictionaryWrapper));
        }

        public async Task LockAsync(T key)
        {
           // AddOrUpdate may run either factory more than once under contention; only the stored
           // counter's semaphore is awaited, so the first caller enters at once and later callers
           // queue behind it.
           await (_concurrentDictionaryWrapper.AddOrUpdate(key, (x) => _asyncDuplicateLockFactory.CreateRefCounter(new SemaphoreSlim(1, 1), 1), (x, immutableRefCounter) => immutableRefCounter.Increment())
                .Value.WaitAsync());
        }

        public void Release(T key)
        {
            int retryAttempt = 0;
            IImmutableRefCounter<SemaphoreSlim> immutableRefCounter = _asyncDuplicateLockFactory.CreateRefCounter(new SemaphoreSlim(1, 1), 1);
            for (; retryAttempt < RetryLimit; retryAttempt++)
            {
                // A missing entry means Release came without a counted lock, so it only logs a
                // warning and returns without releasing any semaphore.
                if (!_concurrentDictionaryWrapper.TryGetValue(key, out immutableRefCounter))
                {
                    //Decrement is showing before increment is completed
                    //Decrement can happen inbetween LockAsync being called and _concurrentDictionaryWrapper.AddOrUpdate being executed
                    //We don't throw exception here. Just a no op and return the BaseSemaphore.
                    //We should report that something is wrong, but not anywhere near as disruptive as an exception for this particular scenario
                    string message = $"{LogPrefix}Semaphore prematurely released for {{key}}.";
                    _logger.Log(LogType.Warn, message, key?.ToString() ?? "Key was null");
                    return;
                }
                // Example: two holders give count 2; the first Release stores count 1 and frees
                // the semaphore for the waiter, and the second Release sees count 1 and removes
                // the entry.
                if (immutableRefCounter.RefCount > 1)
                {
                    IImmutableRefCounter<SemaphoreSlim> newImmutableRefCounter = immutableRefCounter.Decrement();

                    // Compare-and-swap against the counter just read, so a concurrent LockAsync or
                    // Release that changed the entry makes this fail and retry.
                    bool successUpdate = _concurrentDictionaryWrapper.TryUpdate(
                        key: key,
                        newValue: newImmutableRefCounter,
                        comparisonValue: immutableRefCounter);

                    if (successUpdate)
                    {
                        break;
                    }
                }
                else
                {
                    // Removes only if the entry still holds this same counter; if a LockAsync
                    // incremented it meanwhile, removal fails and the loop reads again.
                    bool successRemove = _concurrentDictionaryWrapper.TryRemove(new System.Collections.Generic.KeyValuePair<T, IImmutableRefCounter<SemaphoreSlim>>(key, immutableRefCounter));
                    if (successRemove)
                    {
                        break;
                    }
                }
                // Up to 15 attempts with 2 ms sleeps between them, about 30 ms of sleeping at
                // most.
                Thread.Sleep(RetryTimeMS);
            }
            if (retryAttempt == RetryLimit)  
            {
                string message = $"{LogPrefix}Failed to update or remove semaphore for key {{key}} after {{retryLimit}} retries.";
                _logger.Log(LogType.Error, message, key?.ToString() ?? "Key was null", RetryLimit);
            }
            immutableRefCounter.Value.Release();
        }
    }
}
