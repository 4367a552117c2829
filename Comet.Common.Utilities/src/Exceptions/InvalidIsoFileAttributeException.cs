/*
 * A subtype of the HTTP expected exception for invalid file attributes. It exposes two internal
 * error code constants to match against: one for required attributes and one for related
 * attributes. Construction and serialization go straight to the base.
 */
using System;
using System.Runtime.Serialization;

namespace Comet.Common.Utilities.Exceptions
{
	[Serializable]
	public class InvalidIsoFileAttributeException : ExpectedHttpException
	{
		public const string RequiredAttributesInvalidErrorCode = "ERR_REQUIRED_ATTRIBUTE_VALUE_INVALID";
		public const string RelatedAttributesInvalidErrorCode = "ERR_ISO_RELATED_ATTRIBUTES_INVALID";

		public InvalidIsoFileAttributeException(
			HttpRequestInfo requestInfo,
			HttpResponseInfo responseInfo,
			Exception innerException,
			string userMessage)
			: base(requestInfo, responseInfo, innerException, userMessage)
		{
		}

		protected InvalidIsoFileAttributeException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
