/*
 * FIFO queue that holds each value at most once, with an async dequeue that waits until an item
 * arrives. An AsyncMonitor guards both the queue and its companion set. Enqueuers pulse waiting
 * consumers, and a dequeued value leaves the set, so it can be queued again afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.Common.Collections;
using Autodesk.Extensions;
using Nito.AsyncEx;

namespace Comet.Common.Utilities.Tasks
{
    public class DistinctConcurrentQueue<T>
    {
        private readonly AsyncMonitor _monitor = new AsyncMonitor();
        private readonly Queue<T> _queue = new Queue<T>();
        private readonly ConcurrentSet<T> _values = new ConcurrentSet<T>();

        public void Enqueue(T value)
        {
            using (_monitor.Enter())
            {
                // A value that is still queued is dropped silently, and no waiter is pulsed.
                if (_values.Contains(value)) return;

                _values.Add(value);
                _queue.Enqueue(value);

                _monitor.PulseAll();
            }
        }

        public void Enqueue(IEnumerable<T> values)
        {
            using (_monitor.Enter())
            {
                var pulse = false;

                // The filter runs lazily as each value is added, so repeats within one call are
                // dropped too: [a, a, b] into an empty queue adds a and b and pulses once.
                foreach (var value in values.Where(x => _values.Contains(x) == false))
                {
                    _values.Add(value);
                    _queue.Enqueue(value);
                    pulse = true;
                }

                if (pulse) _monitor.PulseAll();
            }
        }

        public bool Contains(T value)
        {
            return _values.Contains(value);
        }

        /// <summary>
        /// Gets the number of an element contained in the <see cref="DistinctConcurrentQueue{T}"/>.
        /// </summary>
        /// <returns>
        /// The number of an element contained in the <see cref="DistinctConcurrentQueue{T}"/>.
        /// </returns>
        public int GetQueueCount()
        {
            // Counts the set, which holds the same values as the queue.
            return _values.Count;
        }

        /// <summary>
        /// Dequeues a task as an asynchronous operation.
        /// </summary>
        /// <returns>A <see cref="Task"/> of <see cref="T"/></returns>
        public async Task<T> DequeueAsync(CancellationToken cancellationToken)
        {
            using (await _monitor.EnterAsync(cancellationToken).ConfigureAwait(false))
            {
                // WaitAsync gives up the monitor while waiting and then retakes it. The loop
                // checks again because another consumer may have taken the item first.
                // Cancellation throws OperationCanceledException.
                while (_queue.Any() == false)
                {
                    await _monitor.WaitAsync(cancellationToken).ConfigureAwait(false);
                }

                var item = _queue.Dequeue();

                _values.Remove(item);

                return item;
            }
        }
    }
}
