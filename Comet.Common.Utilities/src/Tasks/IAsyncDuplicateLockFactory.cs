/*
 * Creates per-key async locks and ref counters with a starting count.
 */
namespace Comet.Common.Utilities.Tasks;

public interface IAsyncDuplicateLockFactory
{
    IAsyncDuplicateLock<T> CreateAsyncDuplicateLock<T>();

    IImmutableRefCounter<T> CreateRefCounter<T>(T obj, int refCount);
}
