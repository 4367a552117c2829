/*
 * Disposable holder of a locked resource; out T allows covariance for reference types.
 */
namespace Comet.Common.Utilities.Synchronization;

using System;

public interface ILockedResource<out T> : IDisposable
{
    T Resource { get; }
}
