namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// Stores settings for showing the home screen (work finder) on job error or failure.
/// </summary>
public interface IShowHomeScreenOnJobFailureSettings : IReadOnlyShowHomeScreenOnJobFailureSettings
{
    /// <summary>
    /// Hides the read-only Enabled with a writable one, so only this interface allows changes.
    /// </summary>
    new bool Enabled { get; set; }
}
