namespace Comet.Common.Utilities.Net
{
    using JetBrains.Annotations;

    /// <summary>
    /// Represents connectivity state as either online or offline.
    /// </summary>
    [PublicAPI]
    [System.Serializable]
    public enum ConnectivityState
    {
        /// <summary>
        /// Undetermined.
        /// </summary>
        None,

        /// <summary>
        /// Client is known to be offline at detection time.
        /// </summary>
        Offline,

        /// <summary>
        /// Client is known to be online at detection time.
        /// </summary>
        Online
    }
}
