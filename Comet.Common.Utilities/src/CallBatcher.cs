using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Comet.Common.Utilities
{
    /// <summary>
    /// A helper class for batching multiple serialized calls into a single shot.
    /// </summary>
    public sealed class CallBatcher<TArgument, TResult>
    {
        /// <summary>
        /// Receives every argument of one batch in one call and must return one result per
        /// argument, in the same order.
        /// </summary>
        private readonly Func<IEnumerable<TArgument>, IEnumerable<TResult>> _invoker;
        private readonly int _millisecondsTimeout;

        /// <summary>
        /// Each pending caller is keyed by its own wait handle. Guarded by _argumentsLock and
        /// emptied whenever a batch takes its entries.
        /// </summary>
        private readonly IDictionary<ManualResetEventSlim, TArgument> _currentArguments =
            new Dictionary<ManualResetEventSlim, TArgument>();

        private readonly object _argumentsLock = new object();

        // It is better to return a list/array of TResult out of a batch call,
        // so the individual return values are actually available as they're complete.
        private readonly ConcurrentDictionary<ManualResetEventSlim, TResult> _results =
            new ConcurrentDictionary<ManualResetEventSlim, TResult>();

        /// <param name="invoker">The function to invoke, the batch result list must match the input batch arguments list.</param>
        /// <param name="millisecondsTimeout">The amount of time to wait for a batch call to complete.</param>
        public CallBatcher(Func<IEnumerable<TArgument>, IEnumerable<TResult>> invoker, int millisecondsTimeout)
        {
            _invoker = invoker ?? throw new ArgumentNullException(nameof(invoker));
            _millisecondsTimeout = millisecondsTimeout;
        }

        /// <summary>
        /// Executes a batch call
        /// </summary>
        private void Invoke()
        {
            // Entries are copied out under the lock, so callers arriving later join the next batch
            // instead of this one.
            var batch = new List<Tuple<ManualResetEventSlim, TArgument>>();

            IEnumerable<TArgument> arguments;
            List<TResult> results;

            lock (_argumentsLock)
            {
                // If all current waiters have been served by an earlier batch call, skip the invocation.
                if (!_currentArguments.Any()) return;

                var defensiveCopy = _currentArguments.Select(a => Tuple.Create(a.Key, a.Value));
                batch.AddRange(defensiveCopy);
                _currentArguments.Clear();
            }

            arguments = batch.Select(a => a.Item2);

            // Even though _invoker is a Func<> and not an action, it may
            // throw an exception.
            results = _invoker(arguments).ToList();

            // A count mismatch throws before any handle is set, so every caller in this batch then
            // times out.
            if (results.Count != batch.Count) throw new InvalidOperationException();

            // Handles and arguments come from the same snapshot, so result i always belongs to the
            // handle at position i.
            var resultEvents = batch.Select(a => a.Item1).ToList();

            for (var i = 0; i < results.Count; i++)
            {
                var resultEvent = resultEvents[i];
                // TryAdd fails only if this handle already holds a result. In that case the handle
                // is not set again.
                if (_results.TryAdd(resultEvent, results[i])) resultEvent.Set();
            }
        }

        /// <summary>
        /// This is the function that acts as the "call barrier".
        /// If the token is not set by an earlier batch call within the timeout,
        /// execute the delegate for all collected arguments.
        /// </summary>
        /// <param name="token">A token which has to be set by the appropriate Invoke() caller.</param>
        private void Run(ManualResetEventSlim token)
        {
            // A caller first waits to be served by another caller's batch. Only on timeout does it
            // run the batch itself, so concurrent callers within the window share one invocation.
            if (token.Wait(_millisecondsTimeout)) return;

            Invoke();
        }

        /// <summary>
        /// Executes a given request as a batch call.
        /// </summary>
        public TResult Call(TArgument args, int millisecondsTimeout)
        {
            // The handle is disposed when the call returns or throws, so it serves as a dictionary
            // key only while this call is active.
            using (var token = new ManualResetEventSlim())
            {
                lock (_argumentsLock)
                {
                    _currentArguments[token] = args;
                }

                // The thread has to call Run (and thus, block) after adding the token to our dictionary,
                // otherwise the appropriate result (may) never exist in the dictionary, and trying to
                // lock it always fails.
                if (Task.Run(() => Run(token)).Wait(_millisecondsTimeout + millisecondsTimeout) &&
                    token.Wait(millisecondsTimeout) &&
                    _results.ContainsKey(token) &&
                    _results.TryRemove(token, out TResult result))
                {
                    return result;
                }

                // Reached when the batch task, the handle wait or the result lookup fails. The
                // timeout applies to each of the first two stages separately, the first also
                // getting the constructor's timeout, which Run waits before it invokes.
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Executes a given request as a batch call with default timeout.
        /// </summary>
        public TResult Call(TArgument args)
        {
            // Default of 5000 ms, applied to each waiting stage of the call.
            return Call(args, 5000);
        }
    }
}
