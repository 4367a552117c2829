namespace Comet.Common.Contracts.Currency
{
    /// <summary>
    /// Selects the type of action to take when handling online-only files.
    /// </summary>
    public enum OnlineOnlyFilesHydrationStrategy
    {
        /// <summary>
        /// The default (zero) value, so an unset strategy reads as None.
        /// </summary>
        None,

        /// <summary>
        /// Content recovery is deferred to provider-specific methods.
        /// </summary>
        Block,

        /// <summary>
        /// Presents a user with an empty file.
        /// </summary>
        EmptyContents
    }
}
