namespace Comet.Common.Contracts.Interfaces
{
    /// <summary>
    /// All desktop notifications. When adding a new notification please update the notification sample page with the code to publish it.
    /// ex //PROPERTY_CACHE_HAS_BEEN_RESET
    /// </summary>
    public enum DesktopNotificationType
    {
        /// <summary>
        /// object[] is empty
        /// </summary>
        CannotMoveItemsBetweenSubscriptions
    }
}
