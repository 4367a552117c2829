using System;

namespace Comet.Common.Contracts.Storage
{
    /// <summary>
    /// Thrown when the account has insufficient privileges to access a storage resource.
    /// </summary>
    public sealed class StorageAccessDeniedException : StorageException
    {
        /// <summary>
        /// Always marked retryable, because privileges may change before the next attempt.
        /// </summary>
        public StorageAccessDeniedException(string message, Exception innerException)
            : base(message, innerException, true)
        {
        }
    }
}
