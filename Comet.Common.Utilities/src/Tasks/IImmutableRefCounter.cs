/*
 * Value with a reference count; Increment and Decrement each return an IImmutableRefCounter<T>.
 */
namespace Comet.Common.Utilities.Tasks;

public interface IImmutableRefCounter<T>
{
    int RefCount { get; }

    T Value { get; }

    IImmutableRefCounter<T> Increment();

    IImmutableRefCounter<T> Decrement();
}
