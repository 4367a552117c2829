/*
 * Adapts a delegate to IOutputProvider so a chain step can be written as a lambda.
 */
using System;
using Autodesk.Extensions;

namespace Comet.Common.Utilities.Algorithms
{
    public class OutputProvider<TItem, TOutput> : IOutputProvider<TItem, TOutput>
    {
        #region Fields

        private readonly Func<TItem, Func<TOutput>, TOutput> _outputProvider;

        #endregion Fields

        #region Constructors

        public OutputProvider(Func<TItem, Func<TOutput>, TOutput> outputProvider)
        {
            Check.IsNotNull(outputProvider, nameof(outputProvider));
            _outputProvider = outputProvider;
        }

        #endregion Constructors

        #region IOutputProvider Members

        public TOutput GetOutput(TItem item, Func<TOutput> getCurrentOutput)
        {
            // Passes both arguments straight through. The delegate decides whether, and how often,
            // to invoke getCurrentOutput for the later providers' output.
            return _outputProvider(item, getCurrentOutput);
        }

        #endregion IOutputProvider Members
    }
}
