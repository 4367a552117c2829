/*
 * Storage failure carrying an optional cause and a retry flag, which defaults to false unless the
 * thrower sets it.
 */
using System;

namespace Comet.Common.Contracts.Storage
{
    public class StorageException : Exception
    {
        public StorageException(
            string message,
            Exception? innerException = null,
            bool isRetryable = false
        ) : base(message, innerException)
        {
            IsRetryable = isRetryable;
        }

        public bool IsRetryable { get; }
    }
}
