/*
 * Immutable holder of request text, service and endpoint that ExpectedHttpException copies. No
 * argument is checked.
 */
using System;

namespace Comet.Common.Utilities.Exceptions
{
	public sealed class HttpRequestInfo
	{
		public HttpRequestInfo(string httpRequest, string service, Uri endpoint)
		{
			HttpRequest = httpRequest;
			Service = service;
			Endpoint = endpoint;
		}

		public string HttpRequest { get; }
		public string Service { get; }
		public Uri Endpoint { get; }
	}
}
