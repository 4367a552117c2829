/*
 * A subtype of the HTTP expected exception for locked or reserved items, with three internal error
 * code constants: item locked, lineage reserved and resource locked. ExpectedHttpException handles
 * everything else, serialization included.
 */
using System;
using System.Runtime.Serialization;

namespace Comet.Common.Utilities.Exceptions
{
	[Serializable]
	public class LockException : ExpectedHttpException
	{
		public const string LockInternalErrorCode = "ERR_LOCK_ITEM_LOCKED";

		public const string LineageReservedErrorCode = "RESERVATION_LINEAGE_RESERVED";

		public const string ResourceLockedErrorCode = "ERR_RESOURCE_LOCKED";

		public LockException(
			HttpRequestInfo requestInfo,
			HttpResponseInfo responseInfo,
			Exception innerException,
			string userMessage)
			: base(requestInfo, responseInfo, innerException, userMessage)
		{
		}

		protected LockException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
