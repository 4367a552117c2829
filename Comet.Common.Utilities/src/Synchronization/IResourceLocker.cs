/*
 * Single-mode locker: sync or async acquisition both yield the resource wrapped in a disposable
 * ILockedResource.
 */
namespace Comet.Common.Utilities.Synchronization;

using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

public interface IResourceLocker<T>
{
    ILockedResource<T> Lock(CancellationToken ct, [CallerMemberName] string callerMemberName = null);
    Task<ILockedResource<T>> LockAsync(CancellationToken ct, [CallerMemberName] string callerMemberName = null);
}
