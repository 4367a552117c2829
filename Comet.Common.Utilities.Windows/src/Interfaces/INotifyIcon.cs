using System;
using System.Drawing;
using Comet.Common.Utilities.Controls;
using DrawingIcon = System.Drawing.Icon;

namespace Comet.Common.Utilities.Interfaces
{
    /// <summary>
    /// Interface for a notification icon, typically positioned in the system tray.
    /// It provides information, notifications, and access to application functions.
    /// </summary>
    public interface INotifyIcon : IDisposable
    {
        /// <summary>
        /// Gets or sets the icon to be used for the notification icon.
        /// </summary>
        DrawingIcon Icon { get; set; }

        /// <summary>
        /// Gets or sets the context menu to be displayed when the icon is right-clicked.
        /// </summary>
        System.Windows.Forms.ContextMenuStrip ContextMenuStrip { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the icon is visible in the system tray.
        /// </summary>
        bool Visible { get; set; }

        /// <summary>
        /// Gets or sets the text displayed when hovering over the notification icon.
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// Event triggered when the balloon tip of the notification icon is clicked.
        /// </summary>
        event EventHandler BalloonTipClicked;

        /// <summary>
        /// Event triggered when the notification icon is double-clicked.
        /// </summary>
        event EventHandler DoubleClick;

        /// <summary>
        /// Event triggered when the notification icon is clicked (any button).
        /// </summary>
        event System.Windows.Forms.MouseEventHandler MouseClick;

        /// <summary>
        /// Gets the handle of the window associated with the notification icon.
        /// </summary>
        /// <returns>A native window handle (HWND) as an IntPtr.</returns>
        IntPtr GetWindowHandle();

        /// <summary>
        /// Displays a balloon tip near the notification icon.
        /// </summary>
        /// <param name="timeout">The time, in milliseconds, that the balloon tip should be displayed.</param>
        /// <param name="tipTitle">The title of the balloon tip.</param>
        /// <param name="tipText">The body text of the balloon tip.</param>
        /// <param name="tipIcon">The icon to display in the balloon tip.</param>
        void ShowBalloonTip(int timeout, string tipTitle, string tipText, System.Windows.Forms.ToolTipIcon tipIcon);

        /// <summary>
        /// Sets the notification icon's text to up to 127 characters.
        /// </summary>
        /// <param name="text">The text to set for the notification icon.</param>
        void SetNotifyIconTextUpTo127Characters(string text);

        /// <summary>
        /// Displays the context menu associated with the notification icon.
        /// </summary>
        void ShowContextMenu();
    }
}
