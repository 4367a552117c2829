/*
 * Adds HTTP request and response text, service, endpoint URI and an internal code to the
 * expected-exception contract.
 */
namespace Comet.Common.Utilities.Exceptions
{
    using System;

    public interface IExpectedHttpException : IExpectedException
    {
        string HttpRequest { get; }
        string HttpResponse { get; }
        string Service { get; }
        Uri Endpoint { get; }
        string InternalErrorCode { get; }
    }
}
