namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// Coordination gate for sign-in workflows. Callers wrap their sign-in work in the
/// using-scope of <see cref="Acquire"/>.
/// </summary>
public interface ISignInWorkflowGate
{
    /// <summary>True when at least one sign-in workflow is currently active.</summary>
    bool IsActive { get; }

    /// <summary>
    /// Waits for the gate to be idle, bounded by the supplied token.
    /// </summary>
    System.Threading.Tasks.Task WaitUntilIdleAsync(System.Threading.CancellationToken ct);

    /// <summary>
    /// Acquires the gate. Disposing the returned <see cref="System.IDisposable"/>
    /// releases the acquisition.
    /// </summary>
    System.IDisposable Acquire();
}
