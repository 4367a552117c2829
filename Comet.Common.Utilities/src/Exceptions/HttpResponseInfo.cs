using System;
using System.Globalization;
using System.Net;
using Comet.Common.Contracts.Interfaces;

namespace Comet.Common.Utilities.Exceptions
{
	/// <summary>
	/// Holds either information retrieved from the underying <see cref="WebResponse"/>,
	/// or an error retrieved from an underlying <see cref="WebException"/>
	/// </summary>
	public sealed class HttpResponseInfo
	{
		public HttpResponseInfo(HttpErrorType errorType, string errorCode, string httpResponse, string internalErrorCode, RetryOption retryOption)
		{
			ErrorType = errorType;
			HttpResponse = httpResponse;
			ErrorCode = errorCode;
			InternalErrorCode = internalErrorCode;
			Retry = retryOption;
		}

		public HttpErrorType ErrorType { get; }

		/// <summary>
		/// Holds the response from an underlying <see cref="WebResponse"/>, or null if this holds a <see cref="WebException"/>
		/// </summary>
		public string HttpResponse { get; }

		public string ErrorCode { get; }

		/// <summary>
		/// Holds details from the server response, specifically any error code from the response body or header;
		/// if either of those is not available or not present, this will hold an arbitrary string to ensure it is still non-null
		/// </summary>
		public string InternalErrorCode { get; }

		public RetryOption Retry { get; private set; }

		/// <summary>
		/// Creates an <see cref="HttpResponseInfo"/> that represents an error response from the server.
		/// </summary>
		/// <returns>An <see cref="HttpResponseInfo"/> instance populated with an error response from the server.</returns>
		public static HttpResponseInfo FromResponseError(string errorCode, string httpResponse, string internalErrorCode)
		{
			// Only response errors pass the internal code, so a 409 request error always falls to
			// Manual.
			var retryOption = GetRetryBasedOnCode(errorCode, internalErrorCode);
			return new HttpResponseInfo(HttpErrorType.ResponseError, errorCode, httpResponse, internalErrorCode, retryOption);
		}

		/// <summary>
		/// Creates an <see cref="HttpResponseInfo"/> that represents an error response from the server.
		/// </summary>
		/// <returns>An <see cref="HttpResponseInfo"/> instance populated with an error response from the server.</returns>
		public static HttpResponseInfo FromResponseError(HttpStatusCode errorCode, string httpResponse, string internalErrorCode)
		{
			return FromResponseError(HttpStatusCodeToString(errorCode), httpResponse, internalErrorCode);
		}

		/// <summary>
		/// Creates an <see cref="HttpResponseInfo"/> that represents an error sending a request to the server.
		/// </summary>
		/// <returns>An <see cref="HttpResponseInfo"/> instance populated with an error sending a request to the server.</returns>
		public static HttpResponseInfo FromRequestError(string errorCode)
		{
			var retryOption = GetRetryBasedOnCode(errorCode);
			return new HttpResponseInfo(HttpErrorType.RequestError, errorCode, null, null, retryOption);
		}

		/// <summary>
		/// Creates an <see cref="HttpResponseInfo"/> that represents an error sending a request to the server.
		/// </summary>
		/// <returns>An <see cref="HttpResponseInfo"/> instance populated with an error sending a request to the server.</returns>
		public static HttpResponseInfo FromRequestError(WebExceptionStatus errorCode)
		{
			return FromRequestError(WebExceptionStatusCodeToString(errorCode));
		}

		private static string HttpStatusCodeToString(HttpStatusCode httpStatusCode)
		{
			// Stores the numeric status as a string, so NotFound becomes "404", and
			// GetRetryBasedOnCode parses it back.
			return ((int)httpStatusCode).ToString(CultureInfo.InvariantCulture);
		}

		private static string WebExceptionStatusCodeToString(WebExceptionStatus statusCode)
		{
			return ((int)statusCode).ToString(CultureInfo.InvariantCulture);
		}

		private static readonly string[] AuthErrorCodes = 
		{
			"AUTH-005",
			"AUTH-006",
			"AUTH-010"
		};

		// Using actual response message content to determine if the request had an invalid auth token error
		public static bool ContainsInvalidTokenAuthError(string httpResponse)
		{
			// This is a substring search with case ignored, so "auth-005" anywhere in the body
			// counts. A null httpResponse throws.
			return Array.Exists(AuthErrorCodes, errorCode => httpResponse.IndexOf(errorCode, StringComparison.OrdinalIgnoreCase) >= 0);
		}

		private static RetryOption GetRetryBasedOnCode(string codeAsString, string internalErrorCode = "")
		{
			// A missing or non-numeric code, such as one from an exception without an HTTP status,
			// is never treated as safe to drop.
			if (string.IsNullOrEmpty(codeAsString))
			{
				return RetryOption.Manual;
			}

			if (!int.TryParse(codeAsString, out var code))
			{
				//We couldn't parse the error code as an int. This scenario occurs when we have an exception
				//that doesn't involve an http response code.
				return RetryOption.Manual;
			}

			// A caller may pass null explicitly, and that would break ToUpper below.
			internalErrorCode = internalErrorCode ?? "";
			return GetRetryBasedOnCode(code, internalErrorCode);
		}

		private static RetryOption GetRetryBasedOnCode(int code, string internalErrorCode)
		{
			switch (code)
			{
				// These are client errors that repeat identically, so the call is not retried. 5xx
				// codes and any unlisted code fall to the default.
				case 400:
				case 401:
				case 403:
				case 404:
				case 405:
				case 406:
				case 410:
				case 412:
				case 413:
				case 414:
				case 415:
					return RetryOption.None;
				// A conflict can be either retryable or not, so the internal code decides.
				case 409:
					return GetRetryBasedOnInternalErrorCode(internalErrorCode);
				default:
					return RetryOption.Manual;
			}
		}

		private static RetryOption GetRetryBasedOnInternalErrorCode(string internalErrorCode)
		{
			// ToUpper uses the current culture, so these comparisons can differ under some
			// locales.
			var internalErrorCodeUpper = internalErrorCode.ToUpper();

			// Known exceptions: even though it's a 409, the user can resolve by renaming the file
			// and does not need to update tag/link state
			if (internalErrorCodeUpper == "CONTAINER_CHILD_NAME_EXISTS" ||
				internalErrorCodeUpper == "FSTORE_STORAGE_URN_IN_USE")
			{
				return RetryOption.None;
			}

			return RetryOption.Manual;
		}
	}
}
