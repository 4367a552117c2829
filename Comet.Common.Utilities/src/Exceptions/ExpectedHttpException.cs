/*
 * Wraps a failed HTTP exchange in an expected exception that carries the request text, service,
 * endpoint, response body, internal error code and error type. The retry option and error code
 * come from the response info. The error source is the response source for response errors and the
 * request source otherwise. The first constructor builds the message with a display formatter, and
 * the second takes the message as given, as the subclasses do. Serialization writes each field as
 * a string, and reading back puts in empty strings, a null endpoint or the default error type when
 * a key is missing.
 */
using System;
using System.Runtime.Serialization;
using Comet.Common.Contracts.Interfaces;
using Comet.Common.Utilities.Resource;

namespace Comet.Common.Utilities.Exceptions
{
	/// <summary>
	/// An expected http exception is an http exception that we expect to happen at times.
	/// </summary>
	[Serializable]
	public class ExpectedHttpException : ExpectedException, IExpectedHttpException
	{
		private const string HttpRequestSource = "Common.HttpRequest";
		private const string HttpResponseSource = "Common.HttpResponse";

		public ExpectedHttpException(
			HttpRequestInfo requestInfo,
			HttpResponseInfo responseInfo,
			Exception innerException,
			IExpectedExceptionDisplayFormatter formatter)
			: this(requestInfo, responseInfo, innerException, GetMessage(responseInfo, formatter, innerException))
		{
		}

		public ExpectedHttpException(
			HttpRequestInfo requestInfo,
			HttpResponseInfo responseInfo,
			Exception innerException,
			string message)
			: base(message, responseInfo.Retry, innerException, GetErrorSource(responseInfo), responseInfo.ErrorCode, null)
		{
			HttpRequest = requestInfo.HttpRequest;
			Service = requestInfo.Service;
			Endpoint = requestInfo.Endpoint;

			// A null response body or internal code becomes an empty string, while HttpRequest and
			// Service are copied as given.
			HttpResponse = responseInfo.HttpResponse ?? string.Empty;
			InternalErrorCode = responseInfo.InternalErrorCode ?? string.Empty;

			HttpErrorType = responseInfo.ErrorType;
		}

		protected ExpectedHttpException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			var endpointString = TryGetString(info, "Endpoint");
			// Only an absolute URI string parses back, so the empty string written for a null
			// endpoint gives null.
			Endpoint = Uri.TryCreate(endpointString, UriKind.Absolute, out var uri)
				? uri : null;

			// if we can't decode it, it's already null/empty
			HttpRequest = TryGetString(info, "HttpRequest") ?? string.Empty;
			HttpResponse = TryGetString(info, "HttpResponse") ?? string.Empty;
			InternalErrorCode = TryGetString(info, "InternalErrorCode") ?? string.Empty;
			Service = TryGetString(info, "Service") ?? string.Empty;
			HttpErrorType = Enum.TryParse(TryGetString(info, "HttpErrorType"), out HttpErrorType errorType) ? errorType : default;
		}

		/// <summary>
		/// Returns null instead of throwing when the key is absent, so payloads that lack a key
		/// still load.
		/// </summary>
		private static string TryGetString(SerializationInfo info, string key)
		{
			try
			{
				return info.GetString(key);
			}
			catch (SerializationException)
			{
				return null;
			}
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("Endpoint", Endpoint?.ToString() ?? "");
			info.AddValue("HttpRequest", HttpRequest);
			info.AddValue("HttpResponse", HttpResponse);
			info.AddValue("InternalErrorCode", InternalErrorCode);
			info.AddValue("Service", Service);
			info.AddValue("HttpErrorType", HttpErrorType.ToString());
		}

		public string HttpRequest { get; }

		public string HttpResponse { get; }

		public HttpErrorType HttpErrorType { get; }

		public string Service { get; }

		public Uri Endpoint { get; }

		public string InternalErrorCode { get; }

		private static string GetMessage(
			HttpResponseInfo responseInfo,
			IExpectedExceptionDisplayFormatter formatter,
			Exception innerException)
		{
			return formatter.GetMessage(
				responseInfo.ErrorType,
				responseInfo.ErrorCode,
				responseInfo.InternalErrorCode,
				innerException);
		}

		private static string GetErrorSource(HttpResponseInfo responseInfo)
		{
			return responseInfo.ErrorType == HttpErrorType.ResponseError
				? HttpResponseSource
				: HttpRequestSource;
		}
	}
}
