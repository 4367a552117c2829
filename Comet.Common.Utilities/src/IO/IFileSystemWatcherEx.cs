namespace Comet.Common.Utilities.IO
{
    using System;
    using System.ComponentModel;
    using System.IO;

    /// <summary>
    /// Watch for changes in file system.
    /// This matches FileSystemWatcher APIs, but with some noteable
    /// differences in implementation:
    ///   1) FileSystemWatcher is based on FindFirstChangeNotification
    ///         which does not support watching removable media
    ///      IFileSystemWatcherEx does used scanning by default, which
    ///         can watch removable media.  Use IRequiredInterfaces.FileSystemWatcherExSettings
    ///         to force FileSystemWatcher implementation.
    ///   2) FileSystemWatcher only raises events when managed threads
    ///         pump messages (UI thread, typically)
    ///      IFileSystemWatcherEx can be created on non next primary managed
    ///         thread and can either raise its events promptly from the
    ///         thread or can pump the events in batch from a managed thread.
    /// </summary>
    public interface IFileSystemWatcherEx : IDisposable
    {
        /// <summary>
        /// Occurs when a file or directory in the specified path is deleted.
        /// </summary>
        event FileSystemWatcherExDelegates.FileSystemEventHandlerEx Deleted;

        /// <summary>
        /// Occurs when a file or directory in the specified path is created.
        /// </summary>
        event FileSystemWatcherExDelegates.FileSystemEventHandlerEx Created;

        /// <summary>
        /// Occurs when a file or directory in the specified path is changed.
        /// </summary>
        event FileSystemWatcherExDelegates.FileSystemEventHandlerEx Changed;

        /// <summary>
        /// Occurs when a file or directory in the specified path is renamed.
        /// </summary>
        event FileSystemWatcherExDelegates.RenamedEventHandlerEx Renamed;

        /// <summary>
        /// Occurs when the internal buffer overflows. This event is also
        /// raised on any other error from notification implementation.
        /// </summary>
        event ErrorEventHandler? Error;

        /// <summary>
        /// Gets or sets the filter used in determining which changes to watch for.
        /// </summary>
        NotifyFilters NotifyFilter { get; set; }

        /// <summary>
        /// Gets or sets whether change notifications are enabled.
        /// </summary>
        bool EnableRaisingEvents { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to watch subdirectories.
        /// </summary>
        bool IncludeSubdirectories { get; set; }

        /// <summary>
        /// Gets or sets the size of the internal notification buffer in bytes.
        /// The default size is 8K. The internal buffer is shared for all event
        /// categories; you cannot change individual buffer.
        /// </summary>
        /// <remarks>
        /// Although FileSystemWatcher default size is 4K (Windows default),
        /// IFileSystemWatcher uses a larger size to slightly reduce the number
        /// of times a watcher event has to be raised. Consider increasing to 16K,
        /// 32K, or 64K if notifications are being lost. Increasing the internal
        /// buffer size uses non-paged memory. Windows limits buffer size to a
        /// maximum of 64K. IFileSystemWatcher also uses a secondary buffer which
        /// is also sized at this setting.
        /// </remarks>
        int InternalBufferSize { get; set; }

        /// <summary>
        /// Gets or sets the object used to marshal the event handler calls
        /// issued as a result of a directory change.
        /// </summary>
        ISynchronizeInvoke? SynchronizingObject { get; set; }
    }
}
