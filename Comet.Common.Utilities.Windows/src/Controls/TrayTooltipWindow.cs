using System;
using System.Drawing;
using System.Windows.Interop;
using System.Windows.Threading;

namespace Comet.Common.Utilities.Controls
{
	/// <summary>
	/// The tooltip shown beside the tray icon: a <see cref="PopupWindow"/> owned by the icon's window,
	/// showing the icon and the messages added to it, newest first.
	/// </summary>
	public sealed class TrayTooltipWindow : IDisposable
	{
		private readonly Dispatcher _dispatcher;
		/// <summary>
		/// The PopupWindow, held under a WindowsBase type: ProcessIcon disposes this class even when
		/// it made no popup, and so the class loads where WPF is absent (Mono).
		/// </summary>
		private readonly DispatcherObject _window;
		private bool _disposed;

		/// <summary>
		/// The window is made and shown on the dispatcher's thread.
		/// </summary>
		public TrayTooltipWindow(Dispatcher dispatcher, IntPtr ownerWindowHandle, Icon icon)
		{
			_dispatcher = dispatcher;
			_window = dispatcher.Invoke(() =>
			{
				var window = new PopupWindow(dispatcher).SetupWpfWindowToHostInWinforms();
				new WindowInteropHelper(window).Owner = ownerWindowHandle;
				window.SetIcon(icon);
				window.Show();
				return window;
			});
		}

		/// <summary>
		/// Shows the message beside the icon whose place on the screen is given. Disposing the result
		/// takes the message down. Returns null once the window is disposed.
		/// </summary>
		public TrayTooltipWindowDisposableMessage AddMessage(Rectangle iconRectangle, string message, Action messageShownCallback)
		{
			if (_disposed)
			{
				return null;
			}

			var window = (PopupWindow)_window;
			Guid id = window.AddMessage(iconRectangle, message, messageShownCallback);
			return new TrayTooltipWindowDisposableMessage(null, () =>
			{
				if (!_disposed)
				{
					window.RemoveMessage(id);
				}
			});
		}

		/// <summary>
		/// Closes the window; closing disposes it.
		/// </summary>
		public void Dispose()
		{
			if (_disposed)
			{
				return;
			}
			_disposed = true;

			DispatcherUtil.DispatcherCheckAccessAndBeginInvokeIfNecessary(_dispatcher, ((PopupWindow)_window).Close);
		}

		/// <summary>
		/// One shown message. Disposing it, once, takes the message down and raises
		/// <see cref="Disposed"/>.
		/// </summary>
		public sealed class TrayTooltipWindowDisposableMessage : IDisposable
		{
			private readonly Action _removeMessage;
			private bool _disposed;

			/// <summary>
			/// A message with no window behind it: disposing it only raises <see cref="Disposed"/>.
			/// </summary>
			public TrayTooltipWindowDisposableMessage(object tag)
				: this(tag, null)
			{
			}

			internal TrayTooltipWindowDisposableMessage(object tag, Action removeMessage)
			{
				Tag = tag;
				_removeMessage = removeMessage;
			}

			/// <summary>
			/// The caller's own data for this message.
			/// </summary>
			public object Tag { get; set; }

			public event EventHandler Disposed;

			public void Dispose()
			{
				if (_disposed)
				{
					return;
				}
				_disposed = true;

				_removeMessage?.Invoke();
				Disposed?.Invoke(this, EventArgs.Empty);
			}
		}
	}
}
