/*
 * Sealed exception that carries only a message and cannot be subclassed.
 */
using System;

namespace Comet.Common.Contracts.Currency
{
    public sealed class LongPathException : Exception
    {
        public LongPathException(string message) : base(message)
        {
        }
    }
}
