/*
 * Supplies a unique user identifier string for analytics.
 */
namespace Comet.Common.Contracts.Interfaces
{
    public interface IAnalyticsIdGenerator
    {
        string GetUniqueUserId();
    }
}
