/*
 * Two kinds of HTTP error; ResponseError is the default value 0.
 */
namespace Comet.Common.Utilities.Exceptions;

public enum HttpErrorType
{
    ResponseError,
    RequestError,
}
