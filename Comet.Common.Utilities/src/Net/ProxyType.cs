namespace Comet.Common.Utilities.Net
{
    using JetBrains.Annotations;

    /// <summary>
    /// Represents types of proxy settings.
    /// </summary>
    [System.Serializable]
    [PublicAPI]
    public enum ProxyType
    {
        /// <summary>
        /// Undetermined or unknown.
        /// </summary>
        None,

        /// <summary>
        /// Windows (proxy support value is unknown due to detection limitation).
        /// </summary>
        Windows,

        /// <summary>
        /// A manual proxy configuration (located under the prefs.js file).
        /// </summary>
        Manual,
    }
}
