using Microsoft.Extensions.DependencyInjection;

namespace Comet.ShellExtensions.Registration
{
	public static class ServiceCollectionExtensions
	{
		/// <summary>
		/// Registers the unregistrar; it needs an IRegistryService in the same collection.
		/// </summary>
		public static IServiceCollection RegisterShellExtensionUnregistration(this IServiceCollection serviceCollection)
		{
			return serviceCollection.AddSingleton<IShellExtensionUnregistrar, ShellExtensionUnregistrar>();
		}
	}
}
