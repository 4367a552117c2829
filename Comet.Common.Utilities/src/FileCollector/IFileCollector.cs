namespace Comet.Common.Utilities.FileCollector
{
    /// <summary>
    /// Defines the operations that are to be performed by an implementor of
    /// the File Collector.
    /// The File Collector copies files to the desired folder.
    /// </summary>
    public interface IFileCollector
    {
        /// <summary>
        /// Collects file to the specified directory.
        /// </summary>
        /// <param name="directoryFullPath">
        /// Full path to the target directory where the log file should be saved to.
        /// </param>
        void CollectTo(string directoryFullPath);
    }
}
