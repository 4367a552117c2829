/*
 * Sync timing for one folder: which folder, how long to wait, and a semaphore for update signals.
 */
using System;
using System.Threading;

namespace Comet.Common.Contracts.FileSystem.Remote
{
    public interface ISyncSchedule
    {
        FileSystemId SyncFolderId { get; }

        TimeSpan Delay { get; }

        SemaphoreSlim UpdateEvent { get; }
    }
}
