using Autodesk.Common.IO;
using Comet.Common.Contracts.Currency;

namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// Represents an object that can provide a valid workspace path.
/// </summary>
public interface IWorkspaceLocationProvider
{
    /// <summary>
    /// Gets the current valid workspace path if valid.
    /// </summary>
    string? WorkspacePath { get; }
}
