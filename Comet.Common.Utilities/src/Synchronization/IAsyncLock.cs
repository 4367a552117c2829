/*
 * Async-aware lock with an Id; both acquire paths take a cancellation token and return an
 * IDisposable.
 */
namespace Comet.Common.Utilities.Synchronization;

using System;
using System.Threading;
using System.Threading.Tasks;

public interface IAsyncLock
{
    int Id { get; }

    Task<IDisposable> LockAsync(CancellationToken cancellationToken);

    IDisposable Lock(CancellationToken cancellationToken);
}
