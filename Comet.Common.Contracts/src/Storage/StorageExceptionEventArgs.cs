using System;

namespace Comet.Common.Contracts.Storage
{
    /// <summary>
    /// Retry is off by default; any handler can turn it on, and no handler can turn it off again.
    /// </summary>
    public sealed class StorageExceptionEventArgs
    {
        public StorageExceptionEventArgs(StorageException exception)
        {
            Exception = exception;
        }

        public StorageException Exception { get; }

        public bool AllowRetry { get; private set; }

        /// <summary>
        /// In the event handler, indicate that a retry should be attempted
        /// </summary>
        public void SetAllowRetry()
        {
            AllowRetry = true;
        }
    }
}
