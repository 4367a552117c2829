/*
 * Runs providers as a chain. Each provider receives the item plus a callback that evaluates the
 * remaining providers, and the chain ends in the default output. A provider may return without
 * calling the callback to cut the chain short, or call it and adjust the result.
 */
using System.Collections.Generic;
using System.Linq;

namespace Comet.Common.Utilities.Algorithms
{
    public class OutputFromProvidersInOrder<TItem, TOutput>
    {
        #region Fields

        private readonly IEnumerable<IOutputProvider<TItem, TOutput>> _providers;
        private readonly TOutput _defaultOutput;

        #endregion Fields

        #region Constructors

        public OutputFromProvidersInOrder(IEnumerable<IOutputProvider<TItem, TOutput>> providers, TOutput defaultOutput)
        {
            _providers = providers;
            _defaultOutput = defaultOutput;
        }

        #endregion Constructors

        #region Methods

        public TOutput GetOutput(TItem item)
        {
            return GetOutputRecursively(item, _providers);
        }

        private TOutput GetItemOutput(TItem item, IOutputProvider<TItem, TOutput> provider, IEnumerable<IOutputProvider<TItem, TOutput>> nextProviders)
        {
            // The callback is lazy. With providers A and B and default D, A gets a callback that
            // runs B, and B's callback returns D.
            return provider.GetOutput(item, () => GetOutputRecursively(item, nextProviders));
        }

        private TOutput GetOutputRecursively(TItem item, IEnumerable<IOutputProvider<TItem, TOutput>> providers)
        {
            var provider = providers.FirstOrDefault();
            if (provider == null)
            {
                return _defaultOutput;
            }

            var nextProviders = providers.Skip(1);
            return GetItemOutput(item, provider, nextProviders);
        }

        #endregion Methods
    }
}
