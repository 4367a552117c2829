using System;
using Comet.Common.Contracts.Interfaces;

namespace Comet.Common.Utilities.Exceptions
{
	/// <summary>
	/// An invalid token expected http exception is an http exception that indicates the authentication token is invalid.
	/// Treated as an expected exception because even after we attempt to refresh the token, it cannot be refreshed.
	/// </summary>
	public class InvalidTokenExpectedHttpException : ExpectedHttpException, IInvalidTokenException
	{
		/// <summary>
		/// The HTTP form of the invalid-token error. It has no serialization constructor, so it is
		/// not rebuilt from a serialized stream.
		/// </summary>
		public InvalidTokenExpectedHttpException(
			HttpRequestInfo requestInfo, 
			HttpResponseInfo responseInfo, 
			Exception innerException, 
			string userMessage)
			: base(requestInfo, responseInfo, innerException, userMessage)
		{
		}
	}
}
