/*
 * Reader/writer locker that hands out the resource wrapped in an ILockedResource. The TWriter :
 * TReader constraint means a writer's resource is also usable as a reader's.
 */
namespace Comet.Common.Utilities.Synchronization;

using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

public interface IReaderWriterResourceLocker<TReader, TWriter>
    where TWriter : TReader
{
    /// <summary>
    /// CallerMemberName fills in the calling member's name when the argument is omitted.
    /// </summary>
    ILockedResource<TReader> ReaderLock(CancellationToken ct, [CallerMemberName] string callerMemberName = null);
    Task<ILockedResource<TReader>> ReaderLockAsync(CancellationToken ct, [CallerMemberName] string callerMemberName = null);
    ILockedResource<TWriter> WriterLock(CancellationToken ct, [CallerMemberName] string callerMemberName = null);
    Task<ILockedResource<TWriter>> WriterLockAsync(CancellationToken ct, [CallerMemberName] string callerMemberName = null);
}
