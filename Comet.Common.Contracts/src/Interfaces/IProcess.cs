using System.Diagnostics;

namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// Provides an instance of a Process.
/// </summary>
public interface IProcess
{
    /// <summary>
    /// Kills all processes running with that process name.
    /// </summary>
    void Kill();

    /// <summary>
    /// Gets the name of the process.
    /// </summary>
    string ProcessName { get; }

    /// <summary>
    /// Gets the window handle of the main window of this process.
    /// </summary>
    nint MainWindowHandle { get; }

    /// <summary>
    /// Gets the unique identifier for the associated process.
    /// </summary>
    int Id { get; }

    /// <summary>
    /// Gets the Terminal Services session identifier for the associated process.
    /// </summary>
    int SessionId { get; }

    /// <summary>
    /// Gets an object that determines how to start the associated process.
    /// </summary>
    ProcessStartInfo StartInfo { get; }
}
