/*
 * Exposes whether ADP analytics is switched on.
 */
namespace Comet.Common.Contracts.Interfaces
{
    public interface IAnalyticsSettings
    {
        bool IsAdpAnalyticsEnabled { get; }
    }
}
