namespace Comet.Common.Contracts.FileSystem.Virtual
{
    /// <summary>
    /// Settings read by the engine; SyncRootPath is empty when the file system has no sync roots.
    /// </summary>
    public interface IEngineSettings
    {
        /// <summary>
        /// SyncRoot Path if the Virtual File System supports a Sync Root concept.
        /// </summary>
        /// <value>SyncRootPath or empty if VFS doesn't support Sync Roots.</value>
        string SyncRootPath { get; }

        /// <summary>
        /// True to use a drive-level FileSystemWatcher, false to use a folder-level FileSystemWatcher.
        /// </summary>
        /// <value>Indicates whether or not to use a drive-level FileSystemWatcher.</value>
        bool UseDriveLevelFileSystemWatcher { get; }
    }
}
