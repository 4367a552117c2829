/*
 * Reports whether collecting data is currently permitted.
 */
namespace Comet.Common.Contracts.Interfaces
{
    public interface IDataCollectionOptIn
    {
        bool CanCollectData();
    }
}
