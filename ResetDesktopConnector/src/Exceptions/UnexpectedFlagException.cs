/*
 * Specializes ExpectedException, passing its message and cause up unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace ResetDesktopConnector.Exceptions
{
    [Serializable]
    public class UnexpectedFlagException : ExpectedException
    {
        /// <summary>
        /// Takes the cause first and the message second, then swaps them into the base
        /// constructor's order.
        /// </summary>
        public UnexpectedFlagException(Exception innerException, string message) :
            base(message, innerException)
        {
        }

        protected UnexpectedFlagException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }
    }
}
