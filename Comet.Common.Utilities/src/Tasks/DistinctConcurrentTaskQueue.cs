using System;
using System.Threading;
using System.Threading.Tasks;
using Nito.AsyncEx;
using Autodesk.Common.Logging;
using Comet.Common.Utilities.Exceptions;

namespace Comet.Common.Utilities.Tasks
{
    /// <summary>
    /// Runs each queued item through processTask, with at most maxDegreeOfParallelism running at
    /// once. Pending duplicates are dropped. Pause stops new items from starting, while running
    /// ones finish.
    /// </summary>
    public class DistinctConcurrentTaskQueue<T> : IDistinctConcurrentTaskQueue<T>, IDisposable
    {
        private readonly DistinctConcurrentQueue<T> _queue = new DistinctConcurrentQueue<T>();
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        private readonly SemaphoreSlim _concurrencySemaphore;
        /// <summary>
        /// Starts open, and Pause closes it.
        /// </summary>
        private readonly AsyncManualResetEvent _resumeGate = new AsyncManualResetEvent(set: true);
        private readonly Task _workerTask;
        private readonly Func<T, Task> _processTask;
        private readonly ITaskFactory _taskFactory;
        private readonly ILogger _logger;
        private readonly int _maxDegreeOfParallelism;
        private bool _disposed;

        public DistinctConcurrentTaskQueue(Func<T, Task> processTask, ILogger logger, ITaskFactory taskFactory, int maxDegreeOfParallelism)
        {
            _processTask = processTask ?? throw new ArgumentNullException(nameof(processTask));
            _logger = logger?.CreateContextLogger(new[] { "ConcurrentTaskQueue" })
                      ?? throw new ArgumentNullException(nameof(logger));
            _taskFactory = taskFactory ?? throw new ArgumentNullException(nameof(taskFactory));
            _maxDegreeOfParallelism = maxDegreeOfParallelism;

            // Each running item holds one slot. A count of 0 means no item ever starts, and a
            // negative count throws here.
            _concurrencySemaphore = new SemaphoreSlim(_maxDegreeOfParallelism);
            // The worker loop starts in the constructor, so items run as soon as they are
            // enqueued.
            _workerTask = _taskFactory.Run(() => AsyncWorkerLoop(_cts.Token));
        }

        public void Enqueue(T taskItem)
        {
            _queue.Enqueue(taskItem);
        }

        public void Pause()
        {
            // Items already started keep running. The loop then holds one dequeued item and its
            // slot until Resume.
            _resumeGate.Reset();
        }

        public void Resume()
        {
            _resumeGate.Set();
        }

        /// <summary>
        /// Shuts down the queue and optionally waits for all queued tasks to complete. This method is asynchronous and awaits all ongoing tasks if <paramref name="wait"/> is true.
        /// </summary>
        /// <param name="wait">If true, the method waits for all tasks in the queue to complete. If false, the method cancels ongoing tasks and returns immediately.</param>
        /// <returns>An asynchronous task representing the operation.</returns>
        public async Task AsyncShutdown(bool wait)
        {
            // Cancelling stops the loop from taking new items. Items still in the queue are not
            // processed.
            _cts.Cancel();

            if (wait)
            {
                await _workerTask.ConfigureAwait(false);
                // Taking every slot proves each started item has released its own. The slots are
                // then handed back.
                await AsyncWaitForTasksToComplete().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Waits for all queued tasks to complete by iterating over all possible degrees of parallelism.
        /// This ensures all active tasks are finalized before this method completes.
        /// </summary>
        private async Task AsyncWaitForTasksToComplete()
        {
            for (var i = 0; i < _maxDegreeOfParallelism; i++)
            {
                // Waits without a token, so this waits for every running item to end.
                await _concurrencySemaphore.WaitAsync().ConfigureAwait(false);
            }

            for (var i = 0; i < _maxDegreeOfParallelism; i++)
            {
                _concurrencySemaphore.Release();
            }
        }

        /// <summary>
        /// Continuously processes tasks in the queue asynchronously until cancellation is requested.
        /// Manages task execution based on the maximum degree of parallelism.
        /// </summary>
        /// <param name="token">Cancellation token that is monitored to stop the task processing loop.</param>
        private async Task AsyncWorkerLoop(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                try
                {
                    while (!token.IsCancellationRequested)
                    {
                        T taskItem = await _queue.DequeueAsync(token).ConfigureAwait(false);
                        // The slot is taken after dequeuing, so the item is already off the queue
                        // while it waits for capacity.
                        await _concurrencySemaphore.WaitAsync(token).ConfigureAwait(false);
                        // The pause check happens while holding the slot, so when paused only one
                        // dequeued item waits here.
                        await WaitForResumeHoldingSlotAsync(token).ConfigureAwait(false);
                        // Not awaited. The loop moves on at once, and the item frees its slot when
                        // it finishes.
                        _taskFactory.Run(() => ExecuteQueuedTaskAsync(taskItem));
                        //Keep firing off new tasks to process data in the queue until we run out.
                    }
                }
                catch (OperationCanceledException ex)
                {
                    // Cancellation ends the loop. It is logged as an error only when _cts was not
                    // cancelled.
                    LogUnexpectedCancellation(ex);
                    break;
                }
            }
        }

        /// <summary>
        /// Waits for the resume operation to complete, handling cancellation by releasing the semaphore slot.
        /// This method ensures that a semaphore slot, which was acquired for task processing, is properly released
        /// if the operation is canceled while waiting for _resumeGate.WaitAsync(token).
        /// </summary>
        private async Task WaitForResumeHoldingSlotAsync(CancellationToken token)
        {
            try
            {
                await _resumeGate.WaitAsync(token).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                // The slot was taken but no item will run to free it, so it is released here
                // before rethrowing.
                _concurrencySemaphore.Release();
                throw;
            }
        }

        private async Task ExecuteQueuedTaskAsync(T taskItem)
        {
            try
            {
                await _processTask.Invoke(taskItem).ConfigureAwait(false);
            }
            catch (Exception ex) when (!ExceptionUtils.IsKnownProgrammingException(ex))
            {
                // Failures are logged and swallowed so one item cannot stop the queue. Exceptions
                // matched by IsKnownProgrammingException are not caught here.
                string errorMessage = "Failed to execute a queued task";
                _logger.Log(LogType.Error, null, null, ex, errorMessage);
            }
            finally
            {
                // Frees the slot whether the item succeeded or failed.
                _concurrencySemaphore.Release();
            }
        }

        private void LogUnexpectedCancellation(OperationCanceledException ex)
        {
            if (!_cts.IsCancellationRequested)
            {
                var errorMessage = "Operation unexpectedly canceled.";
                _logger.Log(LogType.Error, null, null, ex, errorMessage);
            }
        }

        public int GetQueueCount()
        {
            return _queue.GetQueueCount();
        }

        public void Dispose()  // IDisposable implementation
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Cleanup happens only on the Dispose path, and the finalizer call does nothing.
            // Disposing does not cancel the worker loop; AsyncShutdown does that.
            if (disposing && !_disposed)
            {
                _disposed = true;
                _cts.Dispose();
                _concurrencySemaphore.Dispose();
            }
        }

        ~DistinctConcurrentTaskQueue()  // Finalizer
        {
            Dispose(false);
        }
    }
}
