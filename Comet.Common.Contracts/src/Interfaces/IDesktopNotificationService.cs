namespace Comet.Common.Contracts.Interfaces
{
    /// <summary>
    /// Shows desktop notifications by explicit properties or by registered type.
    /// </summary>
    public interface IDesktopNotificationService
    {
        /// <summary>
        /// Generally only for unregistered notification types.
        /// </summary>
        /// <param name="properties">Required.</param>
        void ShowNotification(DesktopNotificationProperties properties);

        /// <summary>
        /// For our versioned registered types.
        /// </summary>
        /// <param name="type">See the DesktopNotificationType class for more details.</param>
        /// <param name="properties">See the DesktopNotificationType class for more details.</param>
        void ShowNotification(DesktopNotificationType type, object[] properties = null);
    }
}
