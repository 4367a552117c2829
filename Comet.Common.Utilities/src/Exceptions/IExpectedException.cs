/*
 * Declares what an expected exception exposes: its message, source, error code, analytics text,
 * retry choice and pacing, and severity.
 */
namespace Comet.Common.Utilities.Exceptions
{
    public interface IExpectedException
    {
        string Message { get; }
        string ErrorSource { get; }
        string ErrorCode { get; }
        string AnalyticsMessage { get; }
        RetryOption Retry { get; }
        RetryInterval RetryInterval { get; }
        SeverityLevel SeverityLevel { get; }
    }
}
