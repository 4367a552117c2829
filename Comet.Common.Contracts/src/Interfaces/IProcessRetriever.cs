namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// Contract to get a process by id.
/// </summary>
public interface IProcessRetriever
{
    /// <summary>
    /// Gets a process by passing in a process id.
    /// </summary>
    /// <param name="processId">Process id.</param>
    /// <returns>The process with the given id.</returns>
    System.Diagnostics.Process GetProcessById(int processId);
}
