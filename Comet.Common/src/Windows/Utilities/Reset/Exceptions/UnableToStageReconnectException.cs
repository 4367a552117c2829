/*
 * Exception signalling that a reconnect could not be staged; it carries no data.
 */
using System;

namespace Comet.Common.Windows.Utilities.Reset.Exceptions
{
    public sealed class UnableToStageReconnectException : Exception
    {
        public UnableToStageReconnectException() { }
    }
}
