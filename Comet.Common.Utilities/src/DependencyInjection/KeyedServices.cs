using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;

namespace Comet.Common.Utilities.DependencyInjection
{
	/// <summary>
	/// Defines a key to service type mapping for a keyed service.
	/// </summary>
	/// <typeparam name="TKey">The keyed service key type.</typeparam>
	/// <typeparam name="TService">The keyed service type.</typeparam>
	public sealed class KeyedServiceType<TKey, TService> : IKeyedServiceType<TKey, TService>
	{
		/// <inheritdoc />
		public KeyedServiceType(TKey key, Type serviceType)
		{
			// Both key and type are required, so this throws on null either one.
			Key = key ?? throw new ArgumentNullException(nameof(key));
			ServiceType = serviceType ?? throw new ArgumentNullException(nameof(serviceType));
		}

		/// <summary>
		/// Constructs a new instance with <paramref name="key"/> keyed on
		/// service type <typeparamref name="TService"/>.
		/// </summary>
		public KeyedServiceType(TKey key)
			: this(key, typeof(TService))
		{
		}

		/// <inheritdoc />
		public TKey Key { get; }

		/// <inheritdoc />
		public Type ServiceType { get; }
	}

	/// <summary>
	/// Provides a simple lookup of keyed services.
	/// </summary>
	/// <typeparam name="TKey">The type of key used for lookup.</typeparam>
	/// <typeparam name="TService">The type of service.</typeparam>
	/// <remarks>
	/// This is a simple implementation of a service locator.
	/// Services are resolved using the <see cref="Select"/> method and
	/// an appropriate key value. If a bad value for the key is supplied
	/// then a <see cref="KeyNotFoundException"/> may be thrown.
	/// The services are typically created using the IoC container.
	/// </remarks>
	public sealed class KeyedServiceSelector<TKey, TService> : IKeyedServiceSelector<TKey, TService>
	{
		private readonly IReadOnlyDictionary<TKey, TService> _services;

		/// <summary>
		/// Constructs a new instance.
		/// </summary>
		public KeyedServiceSelector(
			IEnumerable<IKeyedServiceType<TKey, TService>> keyedServiceTypes,
			IEnumerable<TService> services,
			IEnumerable<TKey> allPossibleKeys = null)
		{
			// Building the map here means a bad registration fails at construction, not at Select.
			_services = CreateKeyedServicesDictionary(keyedServiceTypes, services, allPossibleKeys);
		}

		/// <inheritdoc />
		public TService Select(TKey key)
		{
			// An unknown key throws KeyNotFoundException.
			return _services[key];
		}

		private static IReadOnlyDictionary<TKey, TService> CreateKeyedServicesDictionary(
			IEnumerable<IKeyedServiceType<TKey, TService>> keyedServiceTypes,
			IEnumerable<TService> services,
			IEnumerable<TKey> allPossibleKeys)
		{
			// do a sanity check to ensure each
			// type has a corresponding service specified
			var servicesByType = services?.ToDictionary(s => s.GetType())
				?? throw new ArgumentNullException(nameof(services));

			// A key whose ServiceType has no matching service throws KeyNotFoundException, and a
			// repeated key throws ArgumentException. allPossibleKeys is not used here.
			return keyedServiceTypes.ToDictionary(ks => ks.Key, ks => servicesByType[ks.ServiceType]);
		}

		/// <summary>
		/// Compiled only in DEBUG builds, and it is not called from the constructor.
		/// </summary>
		[Conditional("DEBUG")]
		private static void ValidateKeyedServices(
			IEnumerable<IKeyedServiceType<TKey, TService>> keyedServiceTypes,
			IEnumerable<TService> services,
			IEnumerable<TKey> allPossibleKeys)
		{
			var registeredTypes = new HashSet<Type>(services.Select(s => s.GetType()));
			var registeredKeyedTypes = keyedServiceTypes.Select(ks => ks.ServiceType);

			if (allPossibleKeys != null)
			{
				var registeredKeys = new HashSet<TKey>(allPossibleKeys);
				var keysOfRegisteredKeyedTypes = keyedServiceTypes.Select(ks => ks.Key);
			}
		}
	}

	/// <summary>
	/// Allows lazy instantiation of an implementation of the service
	/// based on a <see cref="IServiceProvider"/>.
	/// </summary>
	/// <typeparam name="T">The implementation type of the service, used by the <see cref="IServiceProvider"/></typeparam>
	internal sealed partial class LazyForServiceProvider<T> : Lazy<T>
		where T : class
	{
		/// <summary>
		/// The value is built from the provider on first access to Value.
		/// </summary>
		public LazyForServiceProvider(IServiceProvider provider)
			: base(CreateServiceFunc(provider))
		{
		}

		static Func<T> CreateServiceFunc(IServiceProvider provider) => () => provider.GetRequiredService<T>();
	}
}
