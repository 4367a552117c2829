namespace Comet.Common.Contracts.Interfaces
{
    using System;

    /// <summary>
    /// Represents an object that can communicate system status messages.
    /// </summary>
    public interface ISystemStatusNotifier
    {
        /// <summary>
        /// Raised when the system status message changed.
        /// </summary>
        event EventHandler<ISystemStatusMessageChangedArgs> SystemStatusMessageChanged;
    }
}
