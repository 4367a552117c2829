using System.Collections.Generic;

namespace Comet.Common.Contracts.FileSystem.Common
{
    /// <summary>
    /// An interface for checking if a file is locked
    /// </summary>
    public interface IFileLockStatusProvider
    {
        /// <summary>
        /// Returns true if we actually can tell if the file is locked.
        /// Returns false if the lock status is indeterminable.
        /// </summary>
        /// <param name="path">The path of the file to check.</param>
        /// <param name="processIds">The ids of processes locking the file if any.</param>
        bool TryCheckIfFileLocked(string path, out IEnumerable<int> processIds);
    }
}
