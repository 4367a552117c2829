/*
 * Supplies Google Analytics settings: the user ID comes from the injected generator on each call,
 * and the tracking ID depends on whether the environment was Production when the object was built.
 */
using Autodesk.Extensions;
using Comet.Common.Contracts.Currency;
using Comet.Common.Contracts.Interfaces;

namespace Comet.Common.Analytics.Google
{
    internal class GoogleAnalyticsConfiguration : IGoogleAnalyticsConfiguration
    {
        private readonly IAnalyticsIdGenerator _idGenerator;
        private readonly bool _isProduction;

        public GoogleAnalyticsConfiguration(IAnalyticsIdGenerator idGenerator,
            IEnvironmentProvider environmentProvider)
        {
            Check.IsNotNull(idGenerator, "idGenerator");
            Check.IsNotNull(environmentProvider, "environmentProvider");
            _idGenerator = idGenerator;
            _isProduction = environmentProvider.Environment == SingleSignOnEnvironment.Production;
        }

        public string GetUniqueUserId()
        {
            return _idGenerator.GetUniqueUserId();
        }

        /// <summary>
        /// Any environment other than Production gets the second ID.
        /// </summary>
        public string TrackingId => _isProduction ? "<PRODUCTION_TRACKING_ID>" : "<STAGING_TRACKING_ID>";
    }
}
