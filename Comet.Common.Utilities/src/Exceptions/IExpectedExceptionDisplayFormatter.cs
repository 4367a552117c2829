/*
 * Builds display text for an expected HTTP error from its two codes and its inner exception.
 */
namespace Comet.Common.Utilities.Exceptions;

using System;

public interface IExpectedExceptionDisplayFormatter
{
    string GetMessage(
        HttpErrorType errorType,
        string errorCode,
        string internalErrorCode,
        Exception innerException);
}
