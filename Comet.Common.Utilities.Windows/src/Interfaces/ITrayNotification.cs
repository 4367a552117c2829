using Comet.Common.Utilities.Controls;

namespace Comet.Common.Utilities.Interfaces
{
    /// <summary>
    /// Interface for showing a tray notification.
    /// </summary>
    public interface ITrayNotification
    {
        /// <summary>
        /// Displays a balloon notification in the system tray.
        /// </summary>
        /// <param name="timeout">The time, in milliseconds, that the balloon should be displayed.</param>
        /// <param name="title">The title of the notification.</param>
        /// <param name="message">The message to display in the notification.</param>
        /// <param name="iconType">The icon type for the notification (e.g., Info, Warning, Error).</param>
        void ShowBalloon(int timeout, string title, string message, ToolTipIcon iconType);

        /// <summary>
        /// Displays a tooltip-style message in the system tray.
        /// </summary>
        /// <param name="message">The message to display in the tooltip.</param>
        /// <returns>
        /// A <see cref="TrayTooltipWindow.TrayTooltipWindowDisposableMessage"/> which can be disposed to hide the message.
        /// </returns>
        TrayTooltipWindow.TrayTooltipWindowDisposableMessage ShowMessage(string message);
        /// <summary>
        /// Overload of ShowMessage that also takes a callback for when the message has been shown.
        /// The returned object can be disposed, or passed to HideMessage, to hide the message.
        /// </summary>
        TrayTooltipWindow.TrayTooltipWindowDisposableMessage ShowMessage(string message, System.Action messageShownCallback);

        /// <summary>
        /// Hides the currently visible tooltip-style message.
        /// </summary>
        void HideMessage(TrayTooltipWindow.TrayTooltipWindowDisposableMessage disposableMessage);
    }
}
