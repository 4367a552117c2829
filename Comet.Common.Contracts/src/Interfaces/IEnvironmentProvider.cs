/*
 * Exposes the single sign-on environment in use.
 */
using Comet.Common.Contracts.Currency;

namespace Comet.Common.Contracts.Interfaces
{
    public interface IEnvironmentProvider
    {
        SingleSignOnEnvironment Environment { get; }
    }
}
