using Comet.Common.Analytics.ADP;
using Comet.Common.Analytics.Google;
using Comet.Common.Contracts.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace Comet.Common.Analytics.ExtensionMethods
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the analytics services as singletons. They need an IAnalyticsIdGenerator,
        /// an IEnvironmentProvider, an IDataCollectionOptIn, an IAdpAnalytics and an ILogger from
        /// the same collection.
        /// </summary>
        public static IServiceCollection AddAnalytics(this IServiceCollection serviceCollection)
        {
            serviceCollection.AddSingleton<IGoogleAnalyticsConfiguration, GoogleAnalyticsConfiguration>();
            serviceCollection.AddSingleton<IAnalytics, GoogleAnalytics>();
            serviceCollection.AddSingleton<IGAToAdpMapper, GAToAdpMapper>();
            return serviceCollection;
        }
    }
}
