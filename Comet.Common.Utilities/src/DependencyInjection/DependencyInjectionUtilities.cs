using System;
using Microsoft.Extensions.DependencyInjection;

namespace Comet.Common.Utilities.DependencyInjection
{
	public static class DependencyInjectionUtilities
	{
		/// <summary>
		/// Create an implementation factory for a service type that needs to be
		/// constructed using an activator with constructor parameters.
		/// </summary>
		public static Func<IServiceProvider, TService> CreateImplementationFactory<TService>(params object[] args) where TService : class
		{
			// Explicit args fill constructor parameters whose types match, and the provider
			// supplies the rest.
			return sp => ActivatorUtilities.CreateInstance<TService>(sp, args);
		}

		/// <summary>
		/// Create an implementation factory for a service type that needs to be
		/// constructed using an activator with constructor parameters that
		/// include one registered service type.
		/// </summary>
		public static Func<IServiceProvider, TService> CreateImplementationFactoryWithArgType<TService, TArgument>(params object[] args) where TService : class
		{
			// Resolves TArgument from the container and passes it along with args, so a
			// constructor parameter of that type receives that instance.
			return sp => CreateInstanceWithArgTypesAndArgs<TService, TArgument>(sp, args);
		}

		/// <summary>
		/// Create an implementation factory for a service type that needs to be
		/// constructed using an activator with constructor parameters that
		/// include two registered server types.
		/// </summary>
		public static Func<IServiceProvider, TService> CreateImplementationFactoryWithArgType<TService, TArgument1, TArgument2>(params object[] args) where TService : class
		{
			// note: need to use the ActivatorUtilities chaining to ensure the container
			//  is used since multiple registered services are in the constructor args
			return sp => CreateInstanceWithArgTypesAndArgs<TService, TArgument1, TArgument2>(sp, args);
		}

		/// <summary>
		/// Resolves the first registered type, appends it to args, and then hands off to the
		/// single-type overload, which appends the second.
		/// </summary>
		private static TService CreateInstanceWithArgTypesAndArgs<TService, TArgument1, TArgument2>(IServiceProvider sp, params object[] args) where TService : class
		{
			var argument1 = sp.GetRequiredService<TArgument1>();
			// Builds a new array with one extra slot rather than changing the caller's args.
			var parameters = new object[args.Length + 1];
			args.CopyTo(parameters, 0);
			parameters[args.Length] = argument1;

			return CreateInstanceWithArgTypesAndArgs<TService, TArgument2>(sp, parameters);
		}

		private static TService CreateInstanceWithArgTypesAndArgs<TService, TArgument>(IServiceProvider sp, params object[] args) where TService : class
		{
			// GetRequiredService throws if TArgument is not registered.
			var argument = sp.GetRequiredService<TArgument>();
			var parameters = new object[args.Length + 1];
			args.CopyTo(parameters, 0);
			parameters[args.Length] = argument;

			return ActivatorUtilities.CreateInstance<TService>(sp, parameters);
		}
	}
}
