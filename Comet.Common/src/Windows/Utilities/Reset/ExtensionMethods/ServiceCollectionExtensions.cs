/*
 * Registers the reset services in a dependency injection container. Each is added as a singleton,
 * so one instance is shared across every resolution. The registry service is fetched from
 * PlatformServices when this method runs and is added as that ready-made instance. The shell
 * extension unregistration is registered after it, and the same collection is returned so calls
 * can be chained.
 */
using Comet.Common.Contracts.Interfaces;
using Comet.Common.Utilities;
using Comet.Common.Utilities.Process;
using Comet.Common.Utilities.Reset.Utils;
using Comet.Common.Utils;
using Comet.Common.Windows.Utilities.Reset.Utils;
using Comet.ShellExtensions.Registration;

using Microsoft.Extensions.DependencyInjection;

namespace Comet.Common.Windows.Utilities.Reset.ExtensionMethods
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddResetServiceCollection(this IServiceCollection serviceCollection)
        {
            // GetInstanceOf runs now rather than on first resolution, so PlatformServices must
            // already be able to supply this service.
            serviceCollection.AddSingleton(PlatformServices.GetInstanceOf<IRegistryService>());
            serviceCollection.AddSingleton<IWorkspaceResetter, WorkspaceResetter>();
            serviceCollection.AddSingleton<IDatabaseResetter, DatabaseResetter>();
            serviceCollection.AddSingleton<ISyncRootResetter, SyncRootResetter>();
            serviceCollection.AddSingleton<IShellExtensionResetter, ShellExtensionResetter>();
            serviceCollection.AddSingleton<IProductProcessUtils, ProductProcessUtils>();
            serviceCollection.AddSingleton<IEnvironment, SystemEnvironment>();
            serviceCollection.AddSingleton<IConfigResetter, ConfigResetter>();
            serviceCollection.AddSingleton<ISubscriptionListReconnectStager, SubscriptionListReconnectStager>();

            serviceCollection.RegisterShellExtensionUnregistration();

            return serviceCollection;
        }
    }
}
