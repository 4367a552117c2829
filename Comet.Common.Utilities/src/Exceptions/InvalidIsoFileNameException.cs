/*
 * A subtype of the HTTP expected exception for invalid file names. It has constants for the
 * internal error codes of a bad name and of a failed rename check. It adds no state, and
 * construction and serialization go to the base.
 */
using System;
using System.Runtime.Serialization;

namespace Comet.Common.Utilities.Exceptions
{
	[Serializable]
	public class InvalidIsoFileNameException : ExpectedHttpException
	{
		public const string InvalidFileNameInternalErrorCode = "ERR_ISO_FILE_NAME_INVALID";
		public const string InvalidFileRenameInternalErrorCode = "CDE_NAME_VALIDATE_FAIL";

		public InvalidIsoFileNameException(
			HttpRequestInfo requestInfo,
			HttpResponseInfo responseInfo,
			Exception innerException,
			string userMessage)
			: base(requestInfo, responseInfo, innerException, userMessage)
		{
		}

		protected InvalidIsoFileNameException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
