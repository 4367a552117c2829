using Comet.Common.Contracts.Interfaces;

namespace Comet.Common.Utilities.Exceptions
{
	/// <summary>
	/// An invalid token expected exception that is used when an operation indicated the authentication token is invalid.
	/// Treated as an expected exception because even after we attempt to refresh the token, it cannot be refreshed.
	/// </summary>
	public class InvalidTokenExpectedException : ExpectedException, IInvalidTokenException
	{
		/// <summary>
		/// A non-HTTP form of the invalid-token error, for when token refresh has already failed
		/// and no response is at hand.
		/// </summary>
		public InvalidTokenExpectedException(string message) : base(message)
		{
		}
	}
}
