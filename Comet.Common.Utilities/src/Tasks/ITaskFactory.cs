namespace Comet.Common.Utilities.Tasks
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Default contract for task factory support.
    /// </summary>
    public interface ITaskFactory
    {
        /// <summary>
        /// Runs an operation in the background.
        /// </summary>
        /// <param name="action">The operation callback.</param>
        /// <returns>A void task.</returns>
        Task Run(Action action);

        /// <summary>
        /// Runs an operation in the background.
        /// </summary>
        /// <param name="function">The asynchronous function to execute.</param>
        /// <returns>A void task.</returns>
        Task Run(Func<Task> function);

        /// <summary>
        /// Runs an operation in the background.
        /// </summary>
        /// <param name="function">The asynchronous function to execute.</param>
        /// <param name="cancellationToken">A cancellation token.</param>
        /// <returns>A void task.</returns>
        Task Run(Func<Task> function, CancellationToken cancellationToken);
    }
}
