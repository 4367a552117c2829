namespace Comet.Common.Contracts.FileSystem.Common
{
    /// <summary>
    /// A simple enum indicating the lock status of a file.
    /// </summary>
    public enum FileLockStatus
    {
        /// <summary>
        /// Unknown comes first, so a default value means the lock status was not determined.
        /// </summary>
        Unknown,

        /// <summary>
        /// No lock on the file
        /// </summary>
        Unlocked,

        /// <summary>
        /// The current user has the file locked
        /// </summary>
        LockedByMe,

        /// <summary>
        /// Another user has this lock on the file
        /// </summary>
        LockedByAnotherUser,

        /// <summary>
        /// Locking is not supported; only check-in/check-out
        /// </summary>
        Unsupported
    }
}
