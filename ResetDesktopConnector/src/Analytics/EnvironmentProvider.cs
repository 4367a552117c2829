/*
 * Reports a fixed sign-on environment: Environment always returns Production, and the class holds
 * no state.
 */
using Comet.Common.Contracts.Currency;
using Comet.Common.Contracts.Interfaces;

namespace ResetDesktopConnector.Analytics
{
    internal sealed class EnvironmentProvider : IEnvironmentProvider
    {
        public SingleSignOnEnvironment Environment => SingleSignOnEnvironment.Production;

        public EnvironmentProvider()
        {
        }
    }
}
