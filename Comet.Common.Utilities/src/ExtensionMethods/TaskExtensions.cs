using System;
using System.Linq.Expressions;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.Common;

namespace Comet.Common.Utilities.ExtensionMethods
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Only checks for null. The task is not observed, so a fault in it goes unreported.
        /// </summary>
        public static void FireAndForget(this Task task)
        {
            if (task == null)
            {
                throw new ArgumentNullException(nameof(task));
            }
        }

        /// <summary>
        /// async void means an exception from the task is rethrown with no Task to catch it. It
        /// surfaces on the thread pool or the captured context and can end the process.
        /// </summary>
        public static async void AwaitTaskToPropagateExceptions(this Task task)
        {
            // Task.ConfigureAwait() ensures subsequent methods without ConfigureAwait(true) 
            // do not attempt to resume execution on the captured synchronization context.
            // Executing continuations in their original context is possible, but **not** preferable
            // if the given task contains long-running operations. This will block the entire execution stack from which the task was originated.
            await task.ConfigureAwait(continueOnCapturedContext: false);
        }

        public static Task IgnoreCancellationException(this Task task)
        {
            // This also matches TaskCanceledException, which derives from
            // OperationCanceledException.
            bool IsOperationCanceledException(Exception ex) => ex is OperationCanceledException;
            return IgnoreExceptionsWhen(task, IsOperationCanceledException);
        }

        /// <summary>
        /// Exceptions that fail the predicate still propagate. For a faulted task, await rethrows
        /// only the first inner exception, so the predicate sees just that one.
        /// </summary>
        public static async Task IgnoreExceptionsWhen(this Task task, Func<Exception, bool> exceptionPredicate)
        {
            try
            {
                await task.ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception ex) when (exceptionPredicate(ex))
            {
                // ignore
            }
        }

        /// <summary>
        /// Lets a plain Task reuse the Task&lt;T&gt; overload of WaitAsync. The result value is a
        /// placeholder that callers of the non-generic WaitAsync never see.
        /// </summary>
        public static async Task<TResult> ConvertTaskToTaskOfT<TResult>(this Task task, TResult result)
        {
            await task.ConfigureAwait(continueOnCapturedContext: false);
            // ReSharper disable once HeapView.BoxingAllocation
            return result;
        }

        /// <summary>
        /// Blocks the current thread until the provided task has completed. Results will marshalled to this thread
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="task">The task to wait for</param>
        /// <returns></returns>
        public static T GetSynchronousResult<T>(this Task<T> task)
        {
            // Ideally we would use ConfigureAwait(false), but that was causing issues with the submit context
            // window. So while we wait for a full inventory + recursive content ID it's better to capture the
            // context and release back to the UI thread
            return task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// Blocks the current thread until the provided task has completed.
        /// Exceptions thrown in the task will be propagated on calling thread.
        /// </summary>
        public static void WaitSynchronously(this Task task)
        {
            // GetResult rethrows the original exception rather than an AggregateException. Calling
            // this on a thread whose context the task needs for its continuations can deadlock.
            task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// Wait for a <see cref="Task{T}"/> to complete asynchronously or the cancellation token to be
        /// cancelled. Throws <see cref="OperationCanceledException"/> when cancellation is requested.
        ///
        /// Note: The underlying operation will execute until completion, but provides a way for users to force call this asynchronously.
        /// The result of a successful call or an actual exception is ignored.
        /// </summary>
        public static async Task<TResult> WaitAsync<TResult>(this Task<TResult> task, CancellationToken cancellationToken)
        {
            // The source is never completed with a result; it is only cancelled by the
            // registration, so it acts purely as a cancellation signal.
            var cancellationTcs = new TaskCompletionSource<TResult>();

            // The registration is disposed when the method leaves, so the callback cannot outlive
            // the wait. An already cancelled token runs the callback at once inside Register.
            using (cancellationToken.Register(() => cancellationTcs.TrySetCanceled(cancellationToken)))
            {
                var completedTask = await Task.WhenAny(task, cancellationTcs.Task).ConfigureAwait(continueOnCapturedContext: false);

                // When cancellation wins, the original task keeps running and any later fault in
                // it is unobserved here.
                if (ReferenceEquals(completedTask, cancellationTcs.Task))
                {
                    // match non-overloaded version behavior with a OperationCanceledException exception
                    // in your calling code, be sure to wrap exceptions when desired
                    throw new OperationCanceledException(cancellationToken);
                }

                // Awaiting the already finished task unwraps its result or rethrows its own
                // exception. A task that was itself cancelled still surfaces as cancellation.
                return await task.ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        public static Task WaitAsync(this Task task, CancellationToken cancellationToken)
        {
            return task.ConvertTaskToTaskOfT(true).WaitAsync(cancellationToken);
        }
    }
}
