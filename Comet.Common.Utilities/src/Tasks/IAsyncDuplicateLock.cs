/*
 * Per-key async lock: await LockAsync for a key, then Release that key.
 */
namespace Comet.Common.Utilities.Tasks;

using System.Threading.Tasks;

public interface IAsyncDuplicateLock<in T>
{
    Task LockAsync(T key);

    void Release(T key);
}
