namespace Comet.Common.Utilities.DependencyInjection;

using System;

/// <summary>
/// Strongly typed interface used select a service dynamically via the <see cref="IKeyedServiceType{TKey,TService}.Key"/>.
/// </summary>
/// <typeparam name="TKey">The key type.</typeparam>
/// <typeparam name="TService">The service type.</typeparam>
public interface IKeyedServiceSelector<in TKey, out TService>
{
    /// <summary>
    /// Retrieves the service according to the key (<see cref="IKeyedServiceType{TKey,TService}.Key"/>).
    /// </summary>
    /// <param name="key">The key (<see cref="IKeyedServiceType{TKey,TService}.Key"/>).</param>
    /// <returns>The service.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="key"/> is <see langword="null"/>.</exception>
    TService Select(TKey key);
}
