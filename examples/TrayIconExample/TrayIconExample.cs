// Example: a tray program's part for Comet.Common.Utilities.Windows' ProcessIcon. It hands
// ProcessIcon an INotifyIcon over WinForms' NotifyIcon, one menu item, enables interaction, shows a
// balloon, and ends through the Exit item or after a few seconds.
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Threading;
using Comet.Common.Utilities.Controls;
using Comet.Common.Utilities.Interfaces;
using ToolTipIcon = Comet.Common.Utilities.Controls.ToolTipIcon;

namespace TrayIconExample
{
	public static class Program
	{
		private const int SecondsShown = 10;

		[STAThread]
		public static int Main()
		{
			var helloItem = new ToolStripMenuItem("Say hello");
			using (var processIcon = new ProcessIcon(new WinFormsNotifyIcon(), Dispatcher.CurrentDispatcher, SystemIcons.Application,
				"Tray icon example", new ToolStripItem[] { helloItem }, null))
			using (var timer = new Timer { Interval = SecondsShown * 1000 })
			{
				helloItem.Click += (s, e) => processIcon.ShowBalloon(3000, "Tray icon example", "Hello.", ToolTipIcon.Info);
				processIcon.ApplicationExitAction = (exception, source, isManualExit) =>
				{
					Console.WriteLine($"Exit: {source}");
					Application.Exit();
				};
				timer.Tick += (s, e) => processIcon.ApplicationExitAction(null, "Timeout", false);

				processIcon.EnableUserInteraction = true;
				processIcon.Display();
				processIcon.ShowBalloon(5000, "Tray icon example", "The tray icon is running.", ToolTipIcon.Info);
				Console.WriteLine($"Shown: {processIcon.TrayTooltip}");

				timer.Start();
				Application.Run();
			}
			return 0;
		}
	}

	/// <summary>
	/// INotifyIcon over WinForms' NotifyIcon.
	/// </summary>
	public sealed class WinFormsNotifyIcon : INotifyIcon
	{
		// NotifyIcon takes at most 63 characters of text.
		private const int MaxTextLength = 63;

		private readonly NotifyIcon _notifyIcon = new NotifyIcon();

		public Icon Icon { get => _notifyIcon.Icon; set => _notifyIcon.Icon = value; }

		public ContextMenuStrip ContextMenuStrip { get => _notifyIcon.ContextMenuStrip; set => _notifyIcon.ContextMenuStrip = value; }

		public bool Visible { get => _notifyIcon.Visible; set => _notifyIcon.Visible = value; }

		public string Text { get => _notifyIcon.Text; set => _notifyIcon.Text = value; }

		public event EventHandler BalloonTipClicked { add => _notifyIcon.BalloonTipClicked += value; remove => _notifyIcon.BalloonTipClicked -= value; }

		public event EventHandler DoubleClick { add => _notifyIcon.DoubleClick += value; remove => _notifyIcon.DoubleClick -= value; }

		public event MouseEventHandler MouseClick { add => _notifyIcon.MouseClick += value; remove => _notifyIcon.MouseClick -= value; }

		/// <summary>
		/// NotifyIcon does not give its window away; the example does not need it.
		/// </summary>
		public IntPtr GetWindowHandle() => IntPtr.Zero;

		public void ShowBalloonTip(int timeout, string tipTitle, string tipText, System.Windows.Forms.ToolTipIcon tipIcon)
		{
			_notifyIcon.ShowBalloonTip(timeout, tipTitle, tipText, tipIcon);
		}

		public void SetNotifyIconTextUpTo127Characters(string text)
		{
			_notifyIcon.Text = text.Length > MaxTextLength ? text.Substring(0, MaxTextLength) : text;
		}

		public void ShowContextMenu()
		{
			_notifyIcon.ContextMenuStrip?.Show(Cursor.Position);
		}

		public void Dispose()
		{
			_notifyIcon.Dispose();
		}
	}
}
