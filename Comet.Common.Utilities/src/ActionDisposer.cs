using System;
using Autodesk.Common;
using Autodesk.Extensions;

namespace Comet.Common.Utilities
{
    /// <summary>
    /// An IDisposable class implementation that runs an action when disposed,
    /// and optionally when finalized if Dispose() was not called.
    /// </summary>
    public sealed class ActionDisposer : IDisposable
    {
        private readonly bool _shouldRunActionDuringFinalizationIfDisposeCallMissed;
        /// <summary>
        /// Cleared before the action runs, so a later Dispose or the finalizer finds null and does
        /// nothing.
        /// </summary>
        private Action? _disposeAction;

        /// <param name="disposeAction">
        /// Action to run when object is disposed or finalized.
        /// </param>
        /// <param name="shouldRunActionDuringFinalizationIfDisposeCallMissed">
        /// Whether to run dispose action in finalizer if Dispose() wasn't called.
        /// </param>
        public ActionDisposer(Action disposeAction, bool shouldRunActionDuringFinalizationIfDisposeCallMissed = false)
        {
            Check.IsNotNull(disposeAction, nameof(disposeAction));
            _disposeAction = disposeAction;
            _shouldRunActionDuringFinalizationIfDisposeCallMissed = shouldRunActionDuringFinalizationIfDisposeCallMissed;
        }

        private void RunDisposeAction()
        {
            var action = _disposeAction;
            _disposeAction = null;
            action?.Invoke();
        }

        public void Dispose()
        {
            if (_disposeAction == null)
            {
                return;
            }
            // After Dispose the finalizer is skipped, so the action cannot also run from the
            // finalizer thread.
            GC.SuppressFinalize(this); // Make sure GC doesn't call finalizer
            RunDisposeAction();
        }

        ~ActionDisposer() // This is a finalizer
        {
            // By default the finalizer does nothing, and the action runs only from Dispose.
            if (!_shouldRunActionDuringFinalizationIfDisposeCallMissed)
            {
                return;
            }
            RunDisposeAction();
        }
    }
}
