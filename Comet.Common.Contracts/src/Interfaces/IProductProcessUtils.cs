namespace Comet.Common.Contracts.Interfaces;

public interface IProductProcessUtils
{
    /// <summary>
    /// Throws instead of returning a flag, for callers that must stop while the product runs.
    /// </summary>
    void ThrowIfProductIsRunning();
    /// <summary>
    /// Terminates the product process if it is running.
    /// </summary>
    /// <returns>True if the product was terminated. False if it was not running.</returns>
    bool TerminateProduct();
    /// <summary>
    /// Terminates the Explorer process if it is running.
    /// </summary>
    void TerminateExplorer();

    /// <summary>
    /// Checks if the product is currently running.
    /// </summary>
    /// <returns>True if the product is running. False otherwise.</returns>
    bool IsProductRunning();
}
