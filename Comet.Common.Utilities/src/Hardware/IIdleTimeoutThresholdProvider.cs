/*
 * Declares one read-only duration that implementers supply as the idle-time threshold.
 */
using System;

namespace Comet.Common.Utilities.Hardware
{
  public interface IIdleTimeoutThresholdProvider
  {
    TimeSpan IdleTimeThreshold { get; }
  }
}
