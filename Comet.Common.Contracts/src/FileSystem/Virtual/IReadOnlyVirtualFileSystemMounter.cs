/*
 * Events a mounter raises when a drive mounts, dismounts or fails to mount; failures use their own
 * event-argument type.
 */
using System;
using Comet.Common.Contracts.FileSystem.Virtual.Notifications;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IReadOnlyVirtualFileSystemMounter
    {
        event EventHandler<DriveEventArgs> DriveMounted;
        event EventHandler<DriveEventArgs> DriveDismounted;
        event EventHandler<DriveFailedEventArgs> DriveMountingFailed;
    }
}
