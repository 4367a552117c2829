/*
 * A subtype of the HTTP expected exception for rejected file extensions. It adds only an error
 * code constant for callers to match and passes everything else, serialization included, to the
 * base.
 */
using System;
using System.Runtime.Serialization;

namespace Comet.Common.Utilities.Exceptions
{
	[Serializable]
	public class FileExtensionException : ExpectedHttpException
	{
		public const string NotAllowedErrorCode = "ERR_NOT_ALLOWED";

		public FileExtensionException(
			HttpRequestInfo requestInfo,
			HttpResponseInfo responseInfo,
			Exception innerException,
			string userMessage)
			: base(requestInfo, responseInfo, innerException, userMessage)
		{
		}

		protected FileExtensionException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
