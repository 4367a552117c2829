namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// Represents the result of a workspace location validation check.
/// </summary>
public interface ILocationValidationResult
{
    /// <summary>
    /// Indicates whether the workspace location is valid (true) or invalid (false).
    /// </summary>
    bool IsValidLocation { get; }

    /// <summary>
    /// Gets the detailed error message explaining why a location is invalid.
    /// </summary>
    string? ErrorContent { get; }

    /// <summary>
    /// Gets the concise error title summarizing the invalidity reason.
    /// </summary>
    string? ErrorTitle { get; }
}
