namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// The level at which the latest comparison is being considered.
/// </summary>
public enum SeverityLevel
{
    /// <summary>
    /// Error comes before Warning, so Error is the default value.
    /// </summary>
    Error,
    Warning,
}
