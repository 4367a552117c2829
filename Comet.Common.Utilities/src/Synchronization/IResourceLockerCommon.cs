/*
 * Shared locking helper. lockFunc or lockFuncAsync turns the token into an IDisposable, and
 * resourceFactoryFunc maps an IDisposable to the T exposed through ILockedResource.
 */
namespace Comet.Common.Utilities.Synchronization;

using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

public interface IResourceLockerCommon
{
    ILockedResource<T> Lock<T>(Func<CancellationToken, IDisposable> lockFunc, Func<IDisposable, T> resourceFactoryFunc, CancellationToken ct, [CallerMemberName] string callerMemberName = null);
    Task<ILockedResource<T>> LockAsync<T>(Func<CancellationToken, Task<IDisposable>> lockFuncAsync, Func<IDisposable, T> resourceFactoryFunc, CancellationToken ct, [CallerMemberName] string callerMemberName = null);
}
