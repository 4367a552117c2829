/*
 * Settings for idle detection: a threshold TimeSpan and an on/off switch.
 */
namespace Comet.Common.Utilities.Hardware;

using System;

public interface IIdleProviderSettings
{
    TimeSpan IdleTimeThreshold { get; }

    bool IdleEnabled { get; }
}
