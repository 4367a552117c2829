namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// Provides the ability to set the LaunchDarkly SDK key for a given environment.
/// </summary>
public interface ILaunchDarklyConfiguration
{
    /// <summary>
    /// Nullable, so callers must handle an environment that has no key configured.
    /// </summary>
    string? LaunchDarklyKey { get; }
}
