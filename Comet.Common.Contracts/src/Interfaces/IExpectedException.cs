/*
 * Describes an anticipated error: messages for display and analytics, its source and code, the
 * retry option and interval, and its severity.
 */
namespace Comet.Common.Contracts.Interfaces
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
