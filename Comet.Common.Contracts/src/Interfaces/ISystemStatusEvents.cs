/*
 * Event raised when a system status message changes; its arguments carry the drive type and the
 * message text.
 */
using System;

namespace Comet.Common.Contracts.Interfaces;

public interface ISystemStatusEvents
{
    event EventHandler<ISystemStatusMessageChangedArgs> SystemStatusMessageChanged;
}

public interface ISystemStatusMessageChangedArgs
{
    string DriveType { get; }

    string Message { get; }
}
