using System;
using System.Threading.Tasks;

// ReSharper disable once CheckNamespace
namespace Comet.Common.Utilities.Tasks;

public interface IDistinctConcurrentTaskQueueFactory
{
    /// <summary>
    /// workerCount sets how many items the queue processes at once.
    /// </summary>
    IDistinctConcurrentTaskQueue<T> CreateConcurrentTaskQueue<T>(Func<T, Task> processTask, int workerCount);
}

/// <summary>
/// A queue that hands queued items to the factory's processTask callback.
/// </summary>
public interface IDistinctConcurrentTaskQueue<in T> : IDisposable
{
    /// <summary>
    /// wait tells whether shutdown waits for work already running.
    /// </summary>
    Task AsyncShutdown(bool wait);

    void Enqueue(T taskItem);

    /// <summary>
    /// Determines the number of items queued for processing.
    /// </summary>
    int GetQueueCount();

    void Pause();

    void Resume();
}
