/*
 * Contract that opens disposable local-activity scopes and waits asynchronously, with
 * cancellation, for a state with no local activity.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Comet.Common.Contracts.Interfaces;

public interface ILocalActivityTracker
{
    IDisposable CreateLocalActivity();

    Task<bool> WaitUntilNoLocalActivityAsync(CancellationToken ct);
}
