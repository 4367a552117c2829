/*
 * Creates and destroys sync schedules for a folder and drive type, and reports the next sync
 * interval.
 */
using System;

namespace Comet.Common.Contracts.FileSystem.Remote
{
    public interface ISyncScheduler
    {
        /// <summary>
        /// Returns a TimeSpan rather than a point in time.
        /// </summary>
        TimeSpan GetNextSyncTime(string driveType, IFileSystemId syncFolderId);

        ISyncSchedule CreateSyncSchedule(string driveType, FileSystemId syncFolderId);

        void DestroySyncSchedule(ISyncSchedule schedule);
    }
}
