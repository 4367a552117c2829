using Comet.Common.Contracts.FileSystem.Common;

namespace Comet.Common.Contracts.Currency
{
    /// <summary>
    /// Event arguments associated with a task that can be cancelled in an "irrevocable" way.
    /// Irrevocable means that there is no way to undo the cancel.
    /// The "is cancelled" flag can only be set, and cannot be reset.
    /// </summary>
    public class IrrevocableCancelEventArgs : TaskEventArgs
    {
        /// <summary>
        /// The constructor sets the IsCancelled flag to false by default
        /// </summary>
        public IrrevocableCancelEventArgs()
        {
            // Once Cancel has been called, the flag can never return to false. The private setter
            // keeps callers from resetting it.
            IsCancelled = false;
        }

        /// <summary>
        /// Cancel the operation associated with these IrrevocableCancelEventArgs.
        /// Note that the cancellation is Irrevocable: there is no way to undo the cancel.
        /// </summary>
        public void Cancel()
        {
            // Calling it again changes nothing.
            IsCancelled = true;
        }

        /// <summary>
        /// True if the associated operation has been cancelled, false otherwise
        /// </summary>
        public bool IsCancelled { get; private set; }
    }
}
