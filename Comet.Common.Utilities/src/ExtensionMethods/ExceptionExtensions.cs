/*
 * Maps an HttpRequestException to a WebExceptionStatus: the inner WebException's status when there
 * is one, otherwise ConnectFailure.
 */
using System.Net;
using System.Net.Http;
using NullableReferenceTypesSupport;

namespace Comet.Common.Utilities.ExtensionMethods
{
    public static class ExceptionExtensions
    {
        public static WebExceptionStatus ToStatusCode(this HttpRequestException exception)
        {
            WebExceptionStatus status = WebExceptionStatus.ConnectFailure;
            if (exception.InnerException is WebException webException)
            {
                status = webException.Status;
            }
            return status;
        }
    }
}
