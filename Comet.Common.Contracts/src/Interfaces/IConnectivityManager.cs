/*
 * Returns the current connectivity state on request.
 */
using Comet.Common.Contracts.Currency;

namespace Comet.Common.Contracts.Interfaces
{
    public interface IConnectivityManager
    {
        ConnectivityState QueryConnectivity();
    }
}
