namespace Comet.Common.Contracts.Interfaces
{
    using System;

    /// <summary>
    /// Represents a default implementation of ISystemStatusNotifier that notifies event handlers whenever the <see cref="SetSystemStatusMessage" /> method is called.
    /// </summary>
    public class SystemStatusNotifier : ISystemStatusNotifier, ISystemStatusSender
    {
        #region Constructors

        #endregion

        #region Events

        /// <summary>
        /// Raised when SetSystemStatusMessage is called.
        /// </summary>
        public event EventHandler<ISystemStatusMessageChangedArgs> SystemStatusMessageChanged;

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the system status.
        /// </summary>
        /// <param name="message">The new status.</param>
        public void SetSystemStatusMessage(string driveType, string message)
        {
            // A new args object is built on every call, even with no subscribers, and the message
            // is passed as given, including null or a repeat of the previous one.
            SystemStatusMessageChangedArgs changedArguments = new SystemStatusMessageChangedArgs(driveType, message);
            // The null-conditional reads the event once, so a handler removed on another thread
            // between the check and the call cannot cause a null reference.
            this.SystemStatusMessageChanged?.Invoke(this, changedArguments);
        }

        #endregion
    }
}
