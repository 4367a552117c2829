using Comet.Common.Utilities.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace Comet.Common.Utilities.ExtensionMethods
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Ensures a call to <see cref="IServiceProvider.GetService"/> for the service <typeparamref name="TService"/>
        /// receives a reused instance of the provided <typeparamref name="TImplementation"/>.
        /// </summary>
        /// <typeparam name="TService">
        /// The service interface implemented by <typeparamref name="TImplementation"/>.
        /// </typeparam>
        /// <typeparam name="TImplementation">
        /// The implementation class for the service.
        /// </typeparam>
        /// <param name="services">The <see cref="IServiceCollection"/> to add the service to.</param>
        /// <remarks>
        /// <para>
        /// This method provides the functionality of <see cref="ServiceCollectionServiceExtensions.AddScoped{TService,TImplementation}(IServiceCollection)"/>,
        /// but resolves to a reused instance of the implementation rather than newly created instance, commonly creating
        /// an alias, which is useful in cases where multiple services rely on a common singleton like a <see cref="ILogService"/>
        /// or <see cref="IAnalyticsService"/>.
        /// </para>
        /// <para>
        /// If no instance of <typeparamref name="TImplementation"/> exists in the container, this method will create it. However,
        /// <typeparamref name="TImplementation"/> should be registered with <see cref="ServiceCollectionServiceExtensions.AddScoped{TService}(IServiceCollection)"/>
        /// *prior* to using this method, since creating it as scoped within this method will result in a singleton.
        /// </para>
        /// </remarks>
        /// <returns>A reference to this instance after the operation has completed.</returns>
        public static IServiceCollection AddSingletonReuseImplementation<TService, TImplementation>(this IServiceCollection services)
            where TService : class
            where TImplementation : class, TService
        {
            return services.AddReuseImplementation<TService, TImplementation>(ServiceCollectionServiceExtensions.AddSingleton);
        }

        /// <summary>
        /// Ensures a call to <see cref="IServiceProvider.GetService"/> for the service <typeparamref name="TService"/>
        /// receives a reused instance of the provided <typeparamref name="TImplementation"/>.
        /// </summary>
        /// <typeparam name="TService">
        /// The service interface implemented by <typeparamref name="TImplementation"/>.
        /// </typeparam>
        /// <typeparam name="TImplementation">
        /// The implementation class for the service.
        /// </typeparam>
        /// <param name="services">The <see cref="IServiceCollection"/> to add the service to.</param>
        /// <remarks>
        /// <para>
        /// This method provides the functionality of <see cref="ServiceCollectionServiceExtensions.AddScoped{TService,TImplementation}(IServiceCollection)"/>,
        /// but resolves to a reused instance of the implementation rather than newly created instance, commonly creating
        /// an alias, which is useful in cases where multiple services rely on a common singleton like a <see cref="ILogService"/>
        /// or <see cref="IAnalyticsService"/>.
        /// </para>
        /// <para>
        /// If no instance of <typeparamref name="TImplementation"/> exists in the container, this method will create
        /// it. However, <typeparamref name="TImplementation"/> should be registered with <see cref="ServiceCollectionServiceExtensions.AddScoped{TService}(IServiceCollection)"/>
        /// *prior* to using this method, since creating it as scoped within this method will result in a singleton.
        /// </para>
        /// </remarks>
        /// <returns>A reference to this instance after the operation has completed.</returns>
        public static IServiceCollection AddScopedReuseImplementation<TService, TImplementation>(this IServiceCollection services)
             where TService : class
             where TImplementation : class, TService
        {
            return services.AddReuseImplementation<TService, TImplementation>(ServiceCollectionServiceExtensions.AddScoped);
        }

        private static IServiceCollection AddReuseImplementation<TService, TImplementation>(this IServiceCollection services,
            Func<IServiceCollection, Func<IServiceProvider, TService>, IServiceCollection> addMethod)
            where TService : class
            where TImplementation : class, TService
        {
            return addMethod(services, sp => sp.GetRequiredService<TImplementation>());
        }

        /// <summary>
        /// Registers the given services as a single instance in the containing <see cref="IServiceCollection"/>.
        /// The first of these services maps to the actual class, the additional services will be aliases for that first service.
        /// </summary>
        /// <typeparam name="TService1">The first service to register</typeparam>
        /// <typeparam name="TService2">The second service to register</typeparam>
        /// <typeparam name="TImplementation">The class being registered.</typeparam>
        /// <param name="services">The <see cref="IServiceCollection"/> to add the service to.</param>
        /// <returns>A reference to this instance after the operation has completed.</returns>
        /// <remarks>
        /// This is useful when it's necessary to register a class as a singleton <b>and</b> inject it in another component
        /// (which will *NOT* make that other component use the registered instance) :
        /// <code>
        /// ILogService logServ = serviceProvider.GetRequiredService&lt;LogManager&gt;()
        /// </code>
        /// </remarks>
        public static IServiceCollection AddSingleton<TService1, TService2, TImplementation>(this IServiceCollection services)
            where TService1 : class
            where TService2 : class
            where TImplementation : class, TService1, TService2
        {
            services.AddSingleton<TImplementation>();

            services.AddSingletonReuseImplementation<TService1, TImplementation>();

            return services.AddSingletonReuseImplementation<TService2, TImplementation>();
        }

        public static IServiceCollection AddSingleton<TService1, TService2, TService3, TImplementation>(this IServiceCollection services)
            where TService1 : class
            where TService2 : class
            where TService3 : class
            where TImplementation : class, TService1, TService2, TService3
        {
            services.AddSingleton<TService1, TService2, TImplementation>();

            return services.AddSingletonReuseImplementation<TService3, TImplementation>();
        }

        public static IServiceCollection AddSingleton<TService1, TService2, TService3, TService4, TImplementation>(this IServiceCollection services)
            where TService1 : class
            where TService2 : class
            where TService3 : class
            where TService4 : class
            where TImplementation : class, TService1, TService2, TService3, TService4
        {
            services.AddSingleton<TService1, TService2, TService3, TImplementation>();

            return services.AddSingletonReuseImplementation<TService4, TImplementation>();
        }

        public static IServiceCollection AddSingleton<TService1, TService2, TService3, TService4, TService5, TImplementation>(this IServiceCollection services)
            where TService1 : class
            where TService2 : class
            where TService3 : class
            where TService4 : class
            where TService5 : class
            where TImplementation : class, TService1, TService2, TService3, TService4, TService5
        {
            services.AddSingleton<TService1, TService2, TService3, TService4, TImplementation>();

            return services.AddSingletonReuseImplementation<TService5, TImplementation>();
        }

        /// <summary>
        /// Registers the given implementation (<typeparamref name="TImplementation"/>) as a (data significant) singleton,
        /// and maps the given service (<typeparamref name="TService"/>) to it.
        /// </summary>
        /// <typeparam name="TService"></typeparam>
        /// <typeparam name="TImplementation"></typeparam>
        /// <param name="sc"></param>
        /// <param name="arguments">Additional (data significant) service arguments required for homonymously named constructor</param>
        /// <returns>A reference to this instance after the operation has completed.</returns>
        public static IServiceCollection AddSingletonWithArgs<TService, TImplementation>(this IServiceCollection sc, params object[] arguments)
            where TService : class
            where TImplementation : class, TService
        {
            var creator = DependencyInjectionUtilities.CreateImplementationFactory<TImplementation>(arguments);

            return sc.AddSingleton<TService, TImplementation>(creator);
        }

        /// <summary>
        /// Registers the given implementation (<typeparamref name="TImplementation"/>) as a (data significant) singleton,
        /// and maps the given service (<typeparamref name="TService"/>) to it.
        ///
        /// This version handles the case where the only difference between constructors is the type of a single argument.
        /// It requires specifying the type of that argument when this method is invoked; the implementation chosen
        /// will be the constructor that takes data significant argument types of (<typeparamref name="TArg"/>, ...) in that order,
        /// followed by (<paramref name="arguments"/>).
        /// </summary>
        /// <typeparam name="TService"></typeparam>
        /// <typeparam name="TImplementation"></typeparam>
        /// <param name="sc"></param>
        /// <param name="arguments">Additional (data significant) service arguments required for homonymously named constructor</param>
        /// <returns>A reference to this instance after the operation has completed.</returns>
        public static IServiceCollection AddSingletonWithArgType<TService, TImplementation, TArg>(
            this IServiceCollection sc, params object[] arguments)
            where TService : class
            where TImplementation : class, TService
        {
            var creator = DependencyInjectionUtilities.CreateImplementationFactoryWithArgType<TImplementation, TArg>(arguments);

            return sc.AddSingleton<TService, TImplementation>(creator);
        }

        /// <summary>
        /// Registers the given implementation (<typeparamref name="TImplementation"/>) as a (data significant) singleton,
        /// and maps the given service (<typeparamref name="TService"/>) to it.
        ///
        /// This version handles the case where the only difference between constructors is the type of a
        /// specific pair of arguments.
        /// It requires specifying the types of those arguments when this method is invoked; the implementation chosen
        /// will be the constructor that takes data significant argument types of (<typeparamref name="TArg1"/>, <typeparamref name="TArg2"/>, ...) in that order,
        /// followed by (<paramref name="arguments"/>).
        /// </summary>
        /// <typeparam name="TService"></typeparam>
        /// <typeparam name="TImplementation"></typeparam>
        /// <param name="sc"></param>
        /// <param name="arguments">Additional (data significant) service arguments required for homonymously named constructor</param>
        /// <returns>A reference to this instance after the operation has completed.</returns>
        public static IServiceCollection AddSingletonWithArgTypes<TService, TImplementation, TArg1, TArg2>(
            this IServiceCollection sc, params object[] arguments)
            where TService : class
            where TImplementation : class, TService
        {
            var creator = DependencyInjectionUtilities.CreateImplementationFactoryWithArgType<TImplementation, TArg1, TArg2>(arguments);

            return sc.AddSingleton<TService, TImplementation>(creator);
        }

        /// <summary>
        /// Registers the given services as scoped instances in the containing <see cref="IServiceCollection"/>. The first of
        /// these services maps to the actual class, the additional services will be aliases for that first service.
        /// </summary>
        /// <typeparam name="TService1">The first service to register</typeparam>
        /// <typeparam name="TService2">The second service to register</typeparam>
        /// <typeparam name="TImplementation">The class being registered.</typeparam>
        /// <param name="services">The <see cref="IServiceCollection"/> to add the service to.</param>
        /// <returns>A reference to this instance after the operation has completed.</returns>
        /// <remarks>
        /// This is useful when it's necessary to register a class as a scoped instance <b>and</b> inject it in another component
        /// (which will *NOT* make that other component use the registered instance) :
        /// <code>
        /// ILogService logServ = serviceProvider.GetRequiredService&lt;LogManager&gt;()
        /// </code>
        /// </remarks>
        public static IServiceCollection AddScoped<TService1, TService2, TImplementation>(this IServiceCollection services)
            where TService1 : class
            where TService2 : class
            where TImplementation : class, TService1, TService2
        {
            services.AddScoped<TImplementation>();

            services.AddScopedReuseImplementation<TService1, TImplementation>();

            return services.AddScopedReuseImplementation<TService2, TImplementation>();
        }

        public static IServiceCollection AddScoped<TService1, TService2, TService3, TImplementation>(this IServiceCollection services)
            where TService1 : class
            where TService2 : class
            where TService3 : class
            where TImplementation : class, TService1, TService2, TService3
        {
            services.AddScoped<TService1, TService2, TImplementation>();

            return services.AddScopedReuseImplementation<TService3, TImplementation>();
        }

        public static IServiceCollection AddScoped<TService1, TService2, TService3, TService4, TImplementation>(this IServiceCollection services)
            where TService1 : class
            where TService2 : class
            where TService3 : class
            where TService4 : class
            where TImplementation : class, TService1, TService2, TService3, TService4
        {
            services.AddScoped<TService1, TService2, TService3, TImplementation>();

            return services.AddScopedReuseImplementation<TService4, TImplementation>();
        }

        /// <summary>
        /// Creates a <see cref="ServiceProvider"/> that is validated during debug runs.
        /// Because validation takes significant amount of time (~1.5min for Submitter), we do not want
        /// to use runtime validation, but it's a good thing to check for compile errors during debug runs.
        /// </summary>
        /// <param name="serviceCollection"></param>
        /// <returns></returns>
        public static ServiceProvider BuildServiceProviderWithValidationInDebug(this IServiceCollection serviceCollection)
        {
#if DEBUG
            bool validateRegisteredServices = true;
#else
            bool validateRegisteredServices = false;
#endif 

            return serviceCollection.BuildServiceProvider(new ServiceProviderOptions
            {
                ValidateOnBuild = validateRegisteredServices,
                ValidateScopes = validateRegisteredServices
            });
        }

        public static void RegisterLazy(this IServiceCollection serviceCollection)
        {
            serviceCollection.AddTransient(typeof(Lazy<>), typeof(LazyForServiceProvider<>));
        }
    }
}
