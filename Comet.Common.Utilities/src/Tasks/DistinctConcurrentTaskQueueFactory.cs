/*
 * Creates distinct task queues that share this factory's logger and task factory. workerCount
 * becomes each queue's maximum parallelism, and each queue starts its worker loop on construction.
 * A null logger or task factory makes the queue constructor throw.
 */
using System;
using System.Threading.Tasks;
using Autodesk.Common.Logging;

namespace Comet.Common.Utilities.Tasks
{
    public sealed class DistinctConcurrentTaskQueueFactory : IDistinctConcurrentTaskQueueFactory
    {
        private readonly ILogger _logger;
        private readonly ITaskFactory _taskFactory;

        public DistinctConcurrentTaskQueueFactory(ILogger logger, ITaskFactory taskFactory)
        {
            _logger = logger;
            _taskFactory = taskFactory;
        }

        public IDistinctConcurrentTaskQueue<T> CreateConcurrentTaskQueue<T>(
            Func<T, Task> processTask,
            int workerCount)
        {
            return new DistinctConcurrentTaskQueue<T>(
                processTask,
                _logger,
                _taskFactory,
                workerCount);
        }
    }
}
