namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// Takes a window handle, and returns null when the parent cannot be found.
/// </summary>
public interface IProcesses
{
    /// <summary>
    /// Retrieve the parent process id for the provided process handle.
    /// </summary>
    /// <param name="processHandle">Process window handle.</param>
    /// <returns>Parent process id.</returns>
    int? GetParentProcessId(nint processHandle);
}
