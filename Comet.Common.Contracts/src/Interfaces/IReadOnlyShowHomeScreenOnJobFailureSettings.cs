/*
 * A read-only enabled flag, plus an event raised when the settings are updated.
 */
using System;

namespace Comet.Common.Contracts.Interfaces;

public interface IReadOnlyShowHomeScreenOnJobFailureSettings
{
    bool Enabled { get; }

    event EventHandler<EventArgs> SettingsUpdated;
}
