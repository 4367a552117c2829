/*
 * Adds HTTP details to an expected exception: the request and response text, the service, the
 * endpoint and an internal error code.
 */
using System;

namespace Comet.Common.Contracts.Interfaces
{
    public interface IExpectedHttpException : IExpectedException
    {
        string HttpRequest { get; }
        string HttpResponse { get; }
        string Service { get; }
        Uri Endpoint { get; }
        string InternalErrorCode { get; }
    }
}
