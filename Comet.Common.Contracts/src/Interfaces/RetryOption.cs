namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// Whether or not to retry, <see cref="None"/>, <see cref="Manual"/> or <see cref="Auto"/>.
/// Manual will set a flag to tell Job Processor when to try again after retryInterval. Automatic
/// will retry ourselves a certain number of times.
/// </summary>
public enum RetryOption
{
    /// <summary>
    /// None turns retrying off; Manual and Auto differ in who triggers the next attempt.
    /// </summary>
    None,
    Manual,
    Auto,
}
