namespace Comet.Common.Utilities.IO
{
    /// <summary>
    /// Implements the Factory Method Pattern allowing callers to create objects
    /// for raising file and directory events, while still exercising the injection
    /// pattern (and decoupling implementations from direct instantiations).
    /// </summary>
    public interface IFileSystemWatcherExFactory
    {
        /// <summary>
        /// Factory method.
        /// </summary>
        /// <param name="path">The directory to monitor,
        /// in standard or Universal Naming Convention (UNC) notation.</param>
        /// <returns>A new instance of <see cref="IFileSystemWatcherEx"/>.</returns>
        IFileSystemWatcherEx Create(string path);
    }
}
