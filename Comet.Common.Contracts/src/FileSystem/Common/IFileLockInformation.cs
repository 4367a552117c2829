using System;
namespace Comet.Common.Contracts.FileSystem.Common
{
    /// <summary>
    /// An enhanced interface for file item attributes to provide information about the
    /// locking status of a file.
    /// </summary>
    /// <remarks>
    /// Must get surfaced via IItemAttributeCollection, instead of just returning it when calling GetItemAttribute, for the Column Data to work.
    /// </remarks>
    public interface IFileLockInformation : IItemAttribute
    {
        /// <summary>
        /// Gets the lock status of the file.
        /// </summary>
        FileLockStatus LockStatus { get; }

        /// <summary>
        /// If the file has a lock on it, returns a string indicating who owns the lock.
        /// </summary>
        string LockOwner { get; }

        /// <summary>
        /// If the file has a lock on it, returns the time the lock was acquired.
        /// </summary>
        DateTimeOffset LockTime { get; }
    }
}
