namespace Comet.Common.Utilities.IO
{
    /// <summary>
    /// Defines a contract for File Watcher settings to support the <see cref="IFileSystemWatcherExFactory"/> implementation.
    /// </summary>
    public interface IFileSystemWatcherExFactorySettings
    {
        /// <summary>
        /// Gets a value indicating whether scanning should be enabled when constructing an <see cref="IFileSystemWatcherEx"/> implementation.
        /// </summary>
        bool UseScanning { get; }
    }
}
