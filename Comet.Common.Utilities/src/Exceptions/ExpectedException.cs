using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Comet.Common.Contracts.Interfaces;
using Comet.Common.Utilities.ExtensionMethods;

namespace Comet.Common.Utilities.Exceptions
{
    /// <summary>
    /// Expected exceptions in CAS. These are specific errors that we expect / anticipate. They implement a number of properties
    /// for facilitating error reporting and analytics.
    /// </summary>
    [Serializable]
    public class ExpectedException : Exception, IExpectedException
    {
        public string ErrorSource { get; protected set; }

        public string ErrorCode { get; protected set; }

        public string AnalyticsMessage { get; protected set; }

        /// <summary>
        /// Indicates wheter the command should be retried if this exception is encountered.
        /// NOTE: Only commands and queries using the <see cref="ExtensionMethods.CommandContextRetryPolicy"/> can
        /// be retried. Other commands and queries will ignore the value of this property.
        /// </summary>
        public RetryOption Retry { get; protected set; }

        public RetryInterval RetryInterval { get; protected set; }

        public SeverityLevel SeverityLevel { get; protected set; }

        /// <summary>
        /// Instantiates the exception without setting a message.
        /// </summary>
        public ExpectedException()
        {
        }

        /// <summary>
        /// Instantiates the exception with an exception message, but without an error code or analytics message
        /// </summary>
        /// <remarks>
        /// The message is used on the console and in logs.
        /// </remarks>
        public ExpectedException(string message)
            : this(message, null, null, null, null)
        {
        }

        /// <summary>
        /// Instantiates the exception with the message of the inner exception, but without an error code or analytics message
        /// </summary>
        /// <remarks>
        /// The message is used on the console and in logs.
        /// </remarks>
        public ExpectedException(Exception innerException)
            : this(innerException.Message, innerException)
        {
        }

        /// <summary>
        /// Instantiates the exception with a message and inner exception, but without an error code or analytics message
        /// </summary>
        /// <remarks>
        /// The message is used on the console and in logs.
        /// </remarks>
        public ExpectedException(string message, Exception innerException)
            : this(message, innerException, null, null, null)
        {
        }

        /// <summary>
        /// Instantiates the exception with a message, error code, and analytics message
        /// </summary>
        /// <remarks>
        /// The message is used on the console and in logs. The error code is used in analytics and for error handling, translations, and URL
        /// references. The message to be consumed in analytics is different from the message provided when initializing the exception - this message
        /// contains no user-identifying information and a greater amount of context that will be easier to group and filter in Splunk.
        /// </remarks>
        public ExpectedException(string message, string errorSource, string errorCode, string analyticsMessage, SeverityLevel severityLevel = SeverityLevel.Error)
                : base(message)
        {
            ErrorCode = errorCode;
            ErrorSource = errorSource;
            AnalyticsMessage = analyticsMessage;
            // Constructors that take no retry argument default to None and the
            // Normal retry interval.
            Retry = RetryOption.None;
            RetryInterval = RetryInterval.Normal;
            SeverityLevel = severityLevel;
        }

        /// <summary>
        /// This chain ends in the full constructor, so the innerException is kept while the retry
        /// settings take the defaults.
        /// </summary>
        public ExpectedException(string message, Exception innerException, string errorSource, string errorCode, string analyticsMessage, SeverityLevel severityLevel = SeverityLevel.Error)
            : this(message, RetryOption.None, innerException, errorSource, errorCode, analyticsMessage, severityLevel)
        {
        }

        public ExpectedException(string message, RetryOption retry, Exception innerException, string errorSource, string errorCode, string analyticsMessage, SeverityLevel severityLevel = SeverityLevel.Error)
            : this(message, retry, RetryInterval.Normal, innerException, errorSource, errorCode, analyticsMessage, severityLevel)
        {
        }

        public ExpectedException(string message, RetryOption retry, RetryInterval retryInterval, Exception innerException, string errorSource, string errorCode, string analyticsMessage, SeverityLevel severityLevel = SeverityLevel.Error)
            :base(message, innerException)
        {
            ErrorCode = errorCode;
            ErrorSource = errorSource;
            AnalyticsMessage = analyticsMessage;
            Retry = retry;
            RetryInterval = retryInterval;
            SeverityLevel = severityLevel;
        }

        [SuppressMessage("Reliability", "CA2240:Implement ISerializable correctly", Justification = "Base implements ISerializable and we're adding fields for serialization. See Base Ctor.")]
        protected ExpectedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            ErrorCode = info.DeserializeOptionalString(nameof(ErrorCode));
            ErrorSource = info.DeserializeOptionalString(nameof(ErrorSource));
            AnalyticsMessage = info.DeserializeOptionalString(nameof(AnalyticsMessage));
            // Retry and RetryInterval are required entries; a stream written without them makes
            // GetString throw, or Enum.Parse fail on null.
            Retry = (RetryOption)Enum.Parse(typeof(RetryOption), info.GetString(nameof(Retry)));
            RetryInterval = (RetryInterval)Enum.Parse(typeof(RetryInterval), info.GetString(nameof(RetryInterval)));
            // The fallback to Error applies only if the stored value is null. A missing entry
            // still throws from GetString before the fallback is reached.
            SeverityLevel = (SeverityLevel)Enum.Parse(typeof(SeverityLevel), info.GetString(nameof(SeverityLevel)) ?? SeverityLevel.Error.ToString());
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.SerializeOptionalString(nameof(ErrorSource), ErrorSource);
            info.SerializeOptionalString(nameof(ErrorCode), ErrorCode);
            info.SerializeOptionalString(nameof(AnalyticsMessage), AnalyticsMessage);
            // Enums are stored by name rather than number, so renaming a member breaks reading of
            // data already serialised, while reordering members does not.
            info.AddValue(nameof(Retry), Retry.ToString());
            info.AddValue(nameof(RetryInterval), RetryInterval.ToString());
            info.AddValue(nameof(SeverityLevel), SeverityLevel.ToString());
        }
    }
}
