/*
 * Exception for a failed drive mount that keeps the underlying cause as its inner exception.
 */
using System;

namespace Comet.Common.Contracts.FileSystem.Common
{
    public class DriveMountFailedException : Exception
    {
        public DriveMountFailedException(
            string message,
            Exception inner
        ) : base(message, inner)
        {
        }
    }
}
