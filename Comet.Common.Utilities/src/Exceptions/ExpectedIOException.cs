/*
 * An expected exception for IO failures, tagged with a fixed source component and an IOErrorCode
 * whose name is stored as the base error code. The short constructor uses no retry by default. On
 * deserialization the enum is parsed back from the stored string and becomes Unknown if parsing
 * fails.
 */
using System;
using System.Runtime.Serialization;
using Comet.Common.Contracts.Interfaces;

namespace Comet.Common.Utilities.Exceptions
{
	[Serializable]
	public class ExpectedIOException : ExpectedException
	{
		private const string SourceComponent = "DesktopConnector.IO";

		public ExpectedIOException(IOErrorCode errorCode,
			Exception innerException,
			string message,
			string analyticsMessage = null)
			: this(errorCode, RetryOption.None, innerException, message, analyticsMessage)
		{
			StrongErrorCode = errorCode;
		}

		public ExpectedIOException(IOErrorCode errorCode,
			RetryOption retryOption,
			Exception innerException,
			string message,
			string analyticsMessage = null)
			: base(message, retryOption, innerException, SourceComponent, errorCode.ToString(), analyticsMessage)
		{
			StrongErrorCode = errorCode;
		}

		protected ExpectedIOException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			StrongErrorCode = Enum.TryParse<IOErrorCode>(ErrorCode, out var enumErrCode)
				? enumErrCode
				: IOErrorCode.Unknown;
		}

		public IOErrorCode StrongErrorCode { get; }
	}
}
