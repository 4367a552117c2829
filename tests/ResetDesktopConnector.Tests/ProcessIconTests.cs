/*
 * Runs ProcessIcon against TestNotifyIcon, which only stores what it is given, so the test can
 * read back the menu, visibility and text that ProcessIcon set. The exit action only records its
 * source, so clicking Exit ends nothing and the test goes on. Leaving the using block disposes
 * ProcessIcon, after which the icon must be hidden and disposed.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Threading;
using Comet.Common.Utilities.Controls;
using Comet.Common.Utilities.Interfaces;
using Xunit;

namespace ResetDesktopConnector.Tests
{
    /// <summary>
    /// Comet.Common.Utilities.Windows' tray icon, handed a notify icon of the test's own as its program hands it one. Its menu
    /// needs an X display (Xvfb in CI).
    /// </summary>
    public class ProcessIconTests
    {
        [Fact]
        public void Tray_icon_shows_its_menu_and_messages_and_exits_through_its_Exit_item()
        {
            var notifyIcon = new TestNotifyIcon();
            string exitSource = null;
            using (var processIcon = new ProcessIcon(notifyIcon, Dispatcher.CurrentDispatcher, SystemIcons.Application, "App",
                new ToolStripItem[] { new ToolStripMenuItem("Open") }, null))
            {
                processIcon.ApplicationExitAction = (exception, source, isManualExit) => exitSource = source;
                processIcon.Display();

                var items = notifyIcon.ContextMenuStrip.Items.Cast<ToolStripItem>().ToList();
                // ProcessIcon adds a separator, whose text is empty, and an Exit item after the
                // given items, which is why index 2 is clicked below.
                Assert.Equal(new[] { "Open", "", "Exit" }, items.Select(item => item.Text));
                Assert.True(notifyIcon.Visible);
                Assert.Equal("App", notifyIcon.Text);

                // Without the popup, messages show in the icon text, newest first. Hiding the one shown
                // brings back the newest left; hiding another leaves the text.
                var syncing = processIcon.ShowMessage("Syncing");
                var uploading = processIcon.ShowMessage("Uploading");
                var downloading = processIcon.ShowMessage("Downloading");
                Assert.Equal("Downloading" + Environment.NewLine + "App", notifyIcon.Text);
                processIcon.HideMessage(downloading);
                Assert.Equal("Uploading" + Environment.NewLine + "App", notifyIcon.Text);
                // Disposing the handle that ShowMessage returned acts as hiding it.
                syncing.Dispose();
                Assert.Equal("Uploading" + Environment.NewLine + "App", notifyIcon.Text);
                uploading.Dispose();
                // With every message gone, the text falls back to the plain tooltip.
                Assert.Equal("App", notifyIcon.Text);

                items[2].PerformClick();
                // ExitCmd is the source ProcessIcon passes for the Exit item.
                Assert.Equal("ExitCmd", exitSource);
            }

            Assert.False(notifyIcon.Visible);
            Assert.True(notifyIcon.Disposed);
        }

        private sealed class TestNotifyIcon : INotifyIcon
        {
            public Icon Icon { get; set; }
            public ContextMenuStrip ContextMenuStrip { get; set; }
            public bool Visible { get; set; }
            public string Text { get; set; }
            public bool Disposed { get; private set; }

            public event EventHandler BalloonTipClicked;
            public event EventHandler DoubleClick;
            public event MouseEventHandler MouseClick;

            public IntPtr GetWindowHandle() => IntPtr.Zero;

            public void ShowBalloonTip(int timeout, string tipTitle, string tipText, System.Windows.Forms.ToolTipIcon tipIcon)
            {
            }

            /// <summary>
            /// Keeps the whole text, unlike the 63-character cut in the tray example, so the
            /// assertions compare the exact strings ProcessIcon built.
            /// </summary>
            public void SetNotifyIconTextUpTo127Characters(string text) => Text = text;

            /// <summary>
            /// Does nothing, so no menu window is shown during the test.
            /// </summary>
            public void ShowContextMenu()
            {
            }

            public void Dispose() => Disposed = true;
        }
    }
}
