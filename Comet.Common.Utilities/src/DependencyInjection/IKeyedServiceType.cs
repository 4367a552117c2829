namespace Comet.Common.Utilities.DependencyInjection;

using System;

/// <summary>
/// Base interface used as a workaround due to the lack of Open Generic support for custom interfaces in Microsoft.Extensions.DependencyInjection (as of 5.0.0).
/// </summary>
/// <typeparam name="TKey">The key type.</typeparam>
/// <typeparam name="TService">The service type.</typeparam>
public interface IKeyedServiceType<out TKey, out TService>
{
    /// <summary>
    /// The concrete keyed value returned by an instance.
    /// </summary>
    TKey Key { get; }

    /// <summary>
    /// The concrete implementation service type. Returned by implementing classes to help inform the preferred registration service contract.
    /// </summary>
    Type ServiceType { get; }
}
