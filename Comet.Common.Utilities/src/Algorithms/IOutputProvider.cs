/*
 * One step of a provider chain; getCurrentOutput yields the remaining chain's output.
 */
using System;

namespace Comet.Common.Utilities.Algorithms
{
    public interface IOutputProvider<in TItem, TOutput>
    {
        TOutput GetOutput(TItem item, Func<TOutput> getCurrentOutput);
    }
}
