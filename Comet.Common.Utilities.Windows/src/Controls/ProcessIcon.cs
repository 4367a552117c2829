/*
 * Drives a tray icon through an INotifyIcon: its image, its tooltip text, a context menu that
 * always ends with an Exit item, balloon tips, and transient messages. Messages are kept as a list
 * of TipData, and the tooltip shows the newest one above a default line, capped at 127 characters.
 * When the persistent-tooltip setting is on, ShowMessage also shows the message in a
 * TrayTooltipWindow placed at the icon's screen rectangle, which is found by reading private
 * fields of the notify icon through reflection. Each shown message returns a disposable whose
 * Disposed event removes its tip again. Tip, menu and balloon changes are routed to the dispatcher
 * given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Threading.Tasks;
using Application = System.Windows.Forms.Application;
using static Autodesk.Common.Windows.Win32.NativeHelpers;
using Autodesk.Extensions;
using Comet.Common.Utilities.ExtensionMethods;
using Comet.Common.Utilities.Interfaces;
using System.Reflection;
using Win32Icon = System.Drawing.Icon;

namespace Comet.Common.Utilities.Controls
{
    /// <summary>
    /// Represents an icon in the system tray with context menu
    /// </summary>
    public sealed class ProcessIcon : ITrayNotification, IDisposable
    {
        /// <summary>
        /// Read once per instance at construction; it fixes which branch ShowMessage takes for the
        /// life of this object.
        /// </summary>
        readonly bool _cdxPersistentTooltipsEnabled = Configuration.UtilsConfigurationSettings.PersistentTooltipsEnabled;

        #region Fields

        private readonly INotifyIcon _notificationIcon;
        private readonly ContextMenuStrip _menu;
        private string _defaultTooltipMessage = string.Empty;

        /// <summary>
        /// Tips currently added, oldest first; when the shown tip is removed, the tooltip falls
        /// back to the last entry. Changed only by the dispatcher actions.
        /// </summary>
        private readonly List<TipData> _tipDataQueue = new List<TipData>();

        /// <summary>
        /// When set, mouse clicks go to this action instead of opening the context menu, and the
        /// menu is not attached to the icon.
        /// </summary>
        private readonly Action<bool> _clickAction;

        private readonly ToolStripSeparator _exitMenuSeparator;
        private readonly ToolStripMenuItem _exitMenuItem;
        /// <summary>
        /// Icon and tooltip pair currently applied; this object owns its icon and disposes it when
        /// the pair is replaced, unless it is the default icon.
        /// </summary>
        private IconWithTooltip _originalIconAndTooltip;
        /// <summary>
        /// Small-size copy of the constructor's icon, used as the starting image and shown during
        /// every balloon.
        /// </summary>
        private readonly Win32Icon _defaultNotifyIcon;
        private TrayTooltipWindow _tooltipWindow;
        /// <summary>
        /// Set by the first ShowInitMessage call that gets a non-null message; later calls return
        /// early while it is non-null.
        /// </summary>
        private TrayTooltipWindow.TrayTooltipWindowDisposableMessage initMessageId;

        /// <summary>
        /// Icon copy made for the tooltip window, so that window keeps its own icon after
        /// IconAndTooltip disposes the one it was copied from.
        /// </summary>
        private Win32Icon _tooltipIconCopy;
        private readonly Dispatcher _dispatcher;
        #endregion Fields

        #region Events

        /// <summary>
        /// Occurs when the balloon tip is clicked
        /// </summary>
        public event EventHandler BalloonClicked;
        public event EventHandler IconDoubleClicked;
        public event EventHandler PreMenuOpened;
        public event EventHandler MenuOpened;
        public event EventHandler MenuClosed;

        #endregion Events

        public string DefaultTooltipMessage
        {
            get => this._defaultTooltipMessage;
            // A null assignment is stored as an empty string, so the tooltip setter can append
            // this value without a null check.
            private set => this._defaultTooltipMessage = value ?? string.Empty;
        }

        public ToolStripMenuItem ExitMenu
        {
            get
            {
                return this._exitMenuItem;
            }
        }

        #region Constructor

        public ProcessIcon(INotifyIcon notificationIcon, Dispatcher dispatcher, Win32Icon icon, string trayToolTip, IEnumerable<ToolStripItem> menuItems, Action<bool> clickAction)
        {
            Check.IsNotNull(icon, nameof(icon));
            Check.IsNotNull(notificationIcon, nameof(notificationIcon));

            this._dispatcher = dispatcher;
            this.DefaultTooltipMessage = trayToolTip;

            // A copy sized to SystemInformation.SmallIconSize is kept, so the caller's icon object
            // is not stored.
            this._defaultNotifyIcon = new Win32Icon(icon, SystemInformation.SmallIconSize);
            this._originalIconAndTooltip = new IconWithTooltip(this._defaultNotifyIcon, string.Empty);

            this._notificationIcon = notificationIcon;
            this._notificationIcon.Icon = this._defaultNotifyIcon;

            // With an empty tip, the setter leaves just the default message as the tooltip text.
            this.TrayTooltip = string.Empty;

            this._notificationIcon.BalloonTipClicked += this.NotificationIcon_BalloonTipClicked;
            this._notificationIcon.MouseClick += this.NotificationIcon_MouseClick;
            this._notificationIcon.DoubleClick += this.NotificationIcon_DoubleClick;

            this._menu = new ContextMenuStrip();
            this._menu.Opening += this.Menu_Opening;
            this._menu.Opened += this.Menu_Opened;
            this._menu.Closed += this.Menu_Closed;

            // Until a caller sets this to true, menu opening is cancelled and clicks are ignored.
            this.EnableUserInteraction = false;

            // The default exit handler ends the Windows Forms application; callers can replace it
            // through ApplicationExitAction.
            this.ApplicationExitAction = (message, source, isManualExit) =>
            {
                Application.Exit();
            };

            this._clickAction = clickAction;

            this._exitMenuItem = new ToolStripMenuItem()
            {
                Text = Resource.Resources.ExitMenuText
            };
            _exitMenuItem.Click += (s, e) =>
            {
                // The Exit item passes a null exception, the source "ExitCmd" and true for the
                // manual-exit flag.
                this.ApplicationExitAction(null, "ExitCmd", true);
            };
            this._exitMenuSeparator = new ToolStripSeparator();

            this.UpdateMenuItems(menuItems);

            // Without a click action the menu is attached to the icon; with one, the action
            // decides what clicks do and the menu stays unattached.
            if (this._clickAction == null)
            {
                this._notificationIcon.ContextMenuStrip = this._menu;
            }
        }
        #endregion Constructor

        #region Public Methods

        private void AddTip(TipData tip)
        {
            Action action = () =>
            {
                AddTipAction(tip);
            };
            DispatcherCheckAccessAndBeginInvokeIfNecessary(action);
        }

        private void AddTipAction(TipData tip)
        {
            this._tipDataQueue.Add(tip);
            // The new tip becomes the shown text even when older tips exist; the setter strips the
            // trailing newline again before appending the default line.
            this.TrayTooltip = $"{tip.TipMessage}{Environment.NewLine}";
        }

        /// <summary>
        /// The returned TipData is the key for RemoveTip; two tips with the same text stay distinct
        /// because equality uses a private Guid.
        /// </summary>
        public TipData AddTip(string tip)
        {
            TipData tipData = new TipData(tip);
            AddTip(tipData);
            return tipData;
        }

        public void RemoveTip(TipData tipData)
        {
            Action action = () =>
            {
                RemoveTipAction(tipData);
            };
            DispatcherCheckAccessAndBeginInvokeIfNecessary(action);
        }

        private void RemoveTipAction(TipData tipData)
        {
            // A tip that is not in the list, for example one already removed, is ignored.
            if (!this._tipDataQueue.Remove(tipData))
            {
                return;
            }

            // Only touches the text if the removed tip is the one shown. It then falls back to the
            // newest remaining tip, or to just the default message. The text holds at most 127
            // characters, so a longer tip is compared by its first 127.
            if (this.TrayTooltip.StartsWith(tipData.TipMessage.Substring(0, Math.Min(127, tipData.TipMessage.Length)), StringComparison.OrdinalIgnoreCase))
            {
                var text = string.Empty;
                if (this._tipDataQueue.Any())
                {
                    text = this._tipDataQueue.Last().TipMessage;
                }
                this.TrayTooltip = text;
            }
        }
        private void DispatcherCheckAccessAndBeginInvokeIfNecessary(Action action)
        {
            DispatcherUtil.DispatcherCheckAccessAndBeginInvokeIfNecessary(this._dispatcher, action);
        }

        private void DispatcherCheckAccessAndBeginInvokeIfNecessary(Action action, DispatcherPriority priority)
        {
            DispatcherUtil.DispatcherCheckAccessAndBeginInvokeIfNecessary(this._dispatcher, action, priority);
        }

        public void UpdateMenuItems(IEnumerable<ToolStripItem> menuItems)
        {
            // Off the dispatcher thread, this re-enters itself through a synchronous Invoke at
            // Send priority, so the menu is rebuilt before the call returns.
            if (this._dispatcher != null && !this._dispatcher.CheckAccess())
            {
                this._dispatcher.Invoke(DispatcherPriority.Send, new Action(() => this.UpdateMenuItems(menuItems)));
                return;
            }

            try

            {
                this._menu.SuspendLayout();
                this._menu.Items.Clear();

                // Null or empty items leave a menu holding only Exit, with no separator; otherwise
                // the given items come first, then the separator, then Exit.
                if (menuItems != null && menuItems.Any())
                {
                    foreach (ToolStripItem tsi in menuItems)
                    {
                        this._menu.Items.Add(tsi);
                    }
                    this._menu.Items.Add(this._exitMenuSeparator);
                }

                this._menu.Items.Add(_exitMenuItem);
            }
            finally
            {
                // ResumeLayout runs even if adding an item throws.
                this._menu.ResumeLayout();
            }
        }

        public bool EnableUserInteraction { get; set; }

        public Action<Exception, string, bool> ApplicationExitAction { get; set; }

        public IconWithTooltip IconAndTooltip
        {
            get => this._originalIconAndTooltip;
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                var previousIconAndTooltip = this._originalIconAndTooltip;

                // The assigned icon is copied at small size, so value.Icon stays the caller's to
                // dispose.
                var icon = new Win32Icon(value.Icon, SystemInformation.SmallIconSize);
                var tip = value.TooltipMessage;
                this._originalIconAndTooltip = new IconWithTooltip(icon, tip);

                this._notificationIcon.Icon = icon;
                this.TrayTooltip = tip ?? string.Empty;

                // The replaced pair is disposed along with its icon, except when it holds the
                // default icon, which balloons and Dispose still use.
                if (previousIconAndTooltip.Icon != this._defaultNotifyIcon)
                {
                    previousIconAndTooltip.Dispose();
                }
            }
        }

        public void Display()
        {
            this._notificationIcon.Visible = true;
        }

        public IntPtr IconWindowHandle()
        {
            return this._notificationIcon.GetWindowHandle();
        }
        private static string TrimString(string input, string suffixToRemove, StringComparison stringComparison)
        {
            // Strips the suffix repeatedly: "Busy" followed by two newlines becomes "Busy". A null
            // suffix returns the input unchanged.
            while (suffixToRemove != null && input.EndsWith(suffixToRemove, stringComparison))
            {
                input = input.Substring(0, input.Length - suffixToRemove.Length);
            }

            return input;
        }

        public string TrayTooltip
        {
            // Returns the text last stored on the notify icon, which includes the default line
            // rather than only the assigned value.
            get => this._notificationIcon.Text;
            [param: AllowNull]
            set
            {
                var tooltip = value ?? string.Empty;
                // Example: the tip "Saving" with the default "App" gives "Saving", a newline, then
                // "App"; a null or empty value gives just "App".
                tooltip = TrimString(tooltip, Environment.NewLine, StringComparison.OrdinalIgnoreCase);
                if (!string.IsNullOrEmpty(tooltip))
                {
                    tooltip += Environment.NewLine;
                }

                tooltip += this.DefaultTooltipMessage;
                // Text of 128 characters or more is cut to its first 127.
                tooltip = tooltip.Length >= 128 ? tooltip.Substring(0, 127) : tooltip;

                this._notificationIcon.SetNotifyIconTextUpTo127Characters(tooltip); // compat: limited to 127 chars
            }
        }

        public void ShowInitMessage(Action messageShownCallback)
        {
            // HideInitMessage disposes the message but leaves this field set, so the init message
            // is shown at most once; if ShowMessage returned null, a later call tries again.
            if (this.initMessageId != null)
            {
                return;
            }
            this.initMessageId = this.ShowMessage(Resource.Resources.Starting, messageShownCallback);
        }

        public void HideInitMessage()
        {
            // HideMessage accepts null, so this is harmless before ShowInitMessage has stored a
            // message.
            this.HideMessage(this.initMessageId);
        }

        public void ConvertToEssentialMenuItemsOnly(IEnumerable<ToolStripItem> menuItems, bool makeVisible)
        {
            Action act = () =>
            {
                this.ConvertToEssentialMenuItemsOnlyAction(menuItems, makeVisible);
            };
            DispatcherCheckAccessAndBeginInvokeIfNecessary(act);
        }

        private void ConvertToEssentialMenuItemsOnlyAction(IEnumerable<ToolStripItem> menuItems, bool makeVisible)
        {
            this._menu.Items.Clear();
            if (makeVisible)
            {
                // When makeVisible is true, every given item is made visible before the menu is
                // rebuilt.
                foreach (ToolStripItem tsi in menuItems)
                {
                    tsi.Visible = true;
                }
            }
            this.UpdateMenuItems(menuItems);

            // Removes every PreMenuOpened subscriber, so no handler can adjust item visibility on
            // later openings.
            PreMenuOpened = null; //Clear callback
        }

        #region Messages

        public TrayTooltipWindow.TrayTooltipWindowDisposableMessage ShowMessage(string message)
        {
            return ShowMessage(message, null);
        }

        public TrayTooltipWindow.TrayTooltipWindowDisposableMessage ShowMessage(string message, Action messageShownCallback)
        {
            // The tip is added in both branches, so the tooltip text changes even when the
            // persistent window is used.
            TipData tipData = AddTip(message);
            TrayTooltipWindow.TrayTooltipWindowDisposableMessage disposableMessage = null;
            // With persistent tooltips off, the callback fires right away on a thread-pool task.
            if (!_cdxPersistentTooltipsEnabled)
            {
                if (messageShownCallback != null)
                {
                    _ = Task.Factory.StartNew(() =>
                    {
                        messageShownCallback();
                    });
                }
                // Return a dummy iDisposable
                disposableMessage = new TrayTooltipWindow.TrayTooltipWindowDisposableMessage(tipData); //Dispose will remove tip from notify icon
            }
            else
            {
                // Reads the private "id" and "window" fields of the notify icon's runtime type by
                // reflection; both must exist on the type of the INotifyIcon given to the
                // constructor.
                int id = (int)this._notificationIcon.GetType().GetField("id", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this._notificationIcon);
                NativeWindow window = (NativeWindow)this._notificationIcon.GetType().GetField("window",
                    BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this._notificationIcon);
                var rect = Shell.GetNotifyIconRectangle(window.Handle, id);
                // An empty rectangle means no tooltip window is used, and null is returned.
                if (!rect.IsEmpty)
                {
                    // The tooltip window is created once, with its own icon copy, and reused for
                    // later messages.
                    if (this._tooltipWindow == null)
                    {
                        this._tooltipIconCopy = new Win32Icon(this._originalIconAndTooltip.Icon, SystemInformation.SmallIconSize);
                        this._tooltipWindow = new TrayTooltipWindow(this._dispatcher, window.Handle, this._tooltipIconCopy);
                    }

                    disposableMessage = this._tooltipWindow.AddMessage(rect, message, messageShownCallback);
                    if (disposableMessage != null)
                    {
                        // Tag links the message back to its tip so the Disposed handler can remove
                        // it.
                        disposableMessage.Tag = tipData; //This will be used to remove tip from notify icon
                    }
                }
            }
            if (disposableMessage != null)
            {
                // Subscribed in both branches, so disposing the returned message removes its tip;
                // a null result gets no subscription.
                disposableMessage.Disposed += this.DisposableMessage_Disposed;
            }
            return disposableMessage;
        }

        private void DisposableMessage_Disposed(object sender, EventArgs e)
        {
            // Messages whose Tag is not a TipData are ignored.
            if (((TrayTooltipWindow.TrayTooltipWindowDisposableMessage)sender).Tag is TipData tipData)
            {
                RemoveTip(tipData);
            }
        }

        public void HideMessage(TrayTooltipWindow.TrayTooltipWindowDisposableMessage disposableMessage)
        {
            disposableMessage?.Dispose();
        }

        /// <summary>
        /// Shows a balloon
        /// </summary>
        /// <param name="timeout"></param>
        /// <param name="title"></param>
        /// <param name="message"></param>
        /// <param name="iconType"></param>
        public void ShowBalloon(int timeout, string title, string message, ToolTipIcon iconType)
        {
            Action act = () =>
            {
                this.ShowBalloonAction(timeout, title, message, iconType);
            };
            DispatcherCheckAccessAndBeginInvokeIfNecessary(act);
        }

        private void ShowBalloonAction(int timeout, string title, string message, ToolTipIcon iconType)
        {
            Action displayBalloon =
                () => this._notificationIcon.ShowBalloonTip(timeout, title, message, (System.Windows.Forms.ToolTipIcon)iconType);

            // Reference comparison: true only while the default icon object itself is set.
            if (this._defaultNotifyIcon == this._notificationIcon.Icon)
            {
                displayBalloon();
            }
            else
            {
                // The balloon is always shown with the default icon; the current icon is swapped
                // out first and put back afterwards.
                var currentIcon = this._notificationIcon.Icon;
                this._notificationIcon.Icon = this._defaultNotifyIcon;

                var currentOriginalIconAndTooltip = this._originalIconAndTooltip;

                try
                {
                    displayBalloon();
                }
                finally
                {
                    // ReSharper disable once ImplicitlyCapturedClosure
                    DispatcherCheckAccessAndBeginInvokeIfNecessary(() =>
                    {
                        // Restored at ApplicationIdle priority, and only if IconAndTooltip has not
                        // been assigned since; an icon set by a newer assignment is left in place.
                        if (currentOriginalIconAndTooltip == this._originalIconAndTooltip)
                        {
                            this._notificationIcon.Icon = currentIcon;
                        }
                    }, DispatcherPriority.ApplicationIdle);
                }
            }
        }
        #endregion Messages

        #endregion Public Methods

        #region Private Methods

        private void Menu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!this.EnableUserInteraction)
            {
                // Cancelling here keeps the menu closed until interaction is enabled.
                e.Cancel = true;
            }
        }

        private void Menu_Opened(object sender, System.EventArgs e)
        {
            // Raised before the count, so subscribers can show or hide items and the separator
            // follows their choice.
            this.PreMenuOpened?.Invoke(this, e);

            int addedItems = 0;
            foreach (var item in this._menu.Items)
            {
                if (item != this._exitMenuItem && item != this._exitMenuSeparator && ((ToolStripItem)item).Visible)
                {
                    addedItems += 1;
                }
            }
            // Example: with two items, both hidden, the count is 0 and the separator is hidden,
            // leaving Exit alone.
            this._exitMenuSeparator.Visible = addedItems > 0;

            this.MenuOpened?.Invoke(this, EventArgs.Empty);
        }

        private void Menu_Closed(object sender, System.Windows.Forms.ToolStripDropDownClosedEventArgs e)
        {
            this.MenuClosed?.Invoke(this, e);
        }

        private void NotificationIcon_MouseClick(object sender, MouseEventArgs mouseArgs)
        {
            // All clicks are ignored while interaction is disabled.
            if (this.EnableUserInteraction)
            {
                bool openContextMenu = false;
                // With a click action, a left click passes false and a right click passes true;
                // other buttons do nothing.
                if (this._clickAction != null)
                {
                    if (mouseArgs.Button == MouseButtons.Left)
                    {
                        this._clickAction(false);
                    }
                    else if (mouseArgs.Button == MouseButtons.Right)
                    {
                        this._clickAction(true);
                    }
                }
                else if (mouseArgs.Button == MouseButtons.Left)
                {
                    // default behavior
                    openContextMenu = true;
                }

                // Without a click action, only a left click opens the menu here.
                if (openContextMenu)
                {
                    this._notificationIcon.ShowContextMenu();
                }
            }
        }

        private void NotificationIcon_DoubleClick(object sender, EventArgs e)
        {
            // Don't open the menu on double click
            this._menu.Hide();
            this.IconDoubleClicked?.Invoke(this, EventArgs.Empty);
        }

        private void NotificationIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            this.BalloonClicked?.Invoke(this, e);
        }

        #endregion Private Methods

        public void Dispose()
        {
            this._exitMenuSeparator.Dispose();
            this._exitMenuItem.Dispose();
            this._menu.Dispose();

            // The image is cleared and the icon hidden before the notify icon itself is disposed.
            this._notificationIcon.Icon = null;
            this._notificationIcon.Visible = false;
            this._notificationIcon.Dispose();

            // Tooltip window, its icon copy and the current pair are disposed, each only if
            // present.
            this._tooltipWindow?.Dispose();
            this._tooltipIconCopy?.Dispose();
            this._originalIconAndTooltip?.Dispose();
            // The default icon too, once IconAndTooltip has replaced it.
            this._defaultNotifyIcon.Dispose();

            this._tooltipWindow = null;
            this._tooltipIconCopy = null;
        }

        #region Types
        public class TipData
        {
            /// <summary>
            /// A new Guid per instance gives each tip its own identity for List.Remove.
            /// </summary>
            private readonly System.Guid Id;
            public TipData(string tipMessage)
            {
                this.Id = System.Guid.NewGuid();
                this.TipMessage = tipMessage;
            }

            public string TipMessage { get; }
            public override int GetHashCode()
            {
                return this.Id.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                return this.Id == (obj as TipData)?.Id;
            }
        }

        /// <summary>
        /// Owns its icon: Dispose disposes it.
        /// </summary>
        public sealed class IconWithTooltip : IDisposable
        {
            public IconWithTooltip(Win32Icon icon, string tooltipMessage)
            {
                this.Icon = icon;
                this.TooltipMessage = tooltipMessage;
            }

            public IconWithTooltip(Win32Icon icon)
                : this(icon, null)
            {
            }

            public Win32Icon Icon { get; }

            public string TooltipMessage { get; }

            public void Dispose()
            {
                this.Icon?.Dispose();
            }
        }
        #endregion Types
    }
}
