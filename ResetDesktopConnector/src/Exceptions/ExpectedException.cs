/*
 * Defines a serializable exception type that carries a message together with the exception that
 * caused it.
 */
using System;
using System.Runtime.Serialization;

namespace ResetDesktopConnector.Exceptions
{
    [Serializable]
    public class ExpectedException : Exception
    {
        public ExpectedException(string message, Exception innerException) :
            base(message, innerException)
        {
        }

        /// <summary>
        /// Lets serialization rebuild the exception from stored data.
        /// </summary>
        protected ExpectedException(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {

        }
    }
}
