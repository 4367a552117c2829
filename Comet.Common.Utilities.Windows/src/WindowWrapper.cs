/*
 * Puts a WPF Window behind IWindow, passing each method call, event subscription and property read
 * straight to the wrapped window, with no state of its own.
 */
using System.Diagnostics.CodeAnalysis;

using System;
using System.Windows;
using System.Windows.Threading;
using Autodesk.Extensions;
using Comet.Common.Contracts.Interfaces;

namespace Comet.Common.Utilities
{
	public sealed class WindowWrapper : IWindow
	{
		public WindowWrapper(Window window)
		{
			Check.IsNotNull(window, nameof(window));

			_window = window;
		}

		public event EventHandler Closed
		{
			// Handlers go directly onto the wrapped window's event, so removing a handler through
			// the wrapper removes it from the window.
			add => _window.Closed += value;

			remove => _window.Closed -= value;
		}

		/// <summary>
		/// Occurs when the window content has been rendered.
		/// </summary>
		public event EventHandler ContentRendered
		{
			add => _window.ContentRendered += value;

			remove => _window.ContentRendered -= value;
		}

		#region IW // window proxy methods
		public bool IsVisible => _window.IsVisible;

		public void Show()
		{
			_window.Show();
		}

		public bool? ShowDialog()
		{
			return _window.ShowDialog();
		}

		public bool Activate()
		{
			return _window.Activate();
		}

		public void Close()
		{
			_window.Close();
		}
		#endregion


		public Dispatcher Dispatcher => _window.Dispatcher;

		/// <summary>
		/// Explicit implementation, so the window is reachable only through an IWindow reference.
		/// </summary>
		Window IWindow.WindowForTest => _window;

		#region Private data members
		private readonly Window _window;
		#endregion
	}
}
