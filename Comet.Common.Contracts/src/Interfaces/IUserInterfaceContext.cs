using System;
using System.Threading.Tasks;

namespace Comet.Common.Contracts.Interfaces;

public interface IUserInterfaceContext
{
    /// <summary>
    /// This is needed to run calls in code that doesn't know about the host program.
    ///
    /// In the event of a failed RPC call exception, this call will not execute
    /// until the client is again connected to the product.
    /// </summary>
    void BeginExecuteOnUIThread(Action action);

    /// <summary>
    /// Runs synchronously, so calling it from a thread the UI thread waits on will deadlock.
    /// </summary>
    void ExecuteOnUIThread(Action action);

    T ExecuteOnUIThread<T>(Func<T> func);

    Task ExecuteOnUIThreadAsync(Func<Task> action);

    Task ExecuteOnUIThreadAsync(Action action);

    Task<T> ExecuteOnUIThreadAsync<T>(Func<T> func);

    Task<T> ExecuteOnUIThreadAsync<T>(Func<Task<T>> func);

    /// <summary>
    /// The gate lets repeated requests merge into a single execution on the UI thread.
    /// </summary>
    void CoalesceOnUIThread(IBinaryGate gate, Action action);
}
