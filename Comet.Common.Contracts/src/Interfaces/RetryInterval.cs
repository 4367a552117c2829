/*
 * Two retry pacing choices; Aggressive has the value 0, so it is the default.
 */
namespace Comet.Common.Contracts.Interfaces;

public enum RetryInterval
{
    Aggressive,
    Normal,
}
