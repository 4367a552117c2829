/*
 * A subtype of the HTTP expected exception for permission failures. It adds no data or codes and
 * passes both construction and deserialization to ExpectedHttpException.
 */
using System;
using System.Runtime.Serialization;

namespace Comet.Common.Utilities.Exceptions
{
	[Serializable]
	public class PermissionException : ExpectedHttpException
	{
		public PermissionException(
			HttpRequestInfo requestInfo,
			HttpResponseInfo responseInfo,
			Exception innerException,
			string userMessage)
			: base(requestInfo, responseInfo, innerException, userMessage)
		{
		}

		protected PermissionException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
