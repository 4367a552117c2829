using System.Diagnostics.CodeAnalysis;

using System;
using System.ComponentModel;
using System.Windows.Threading;

using Autodesk.Extensions;

namespace Comet.Common.Utilities
{
	/// <summary>
	/// Implements the <see cref="ISynchronizeInvoke"/> interface by forwarding invocations to
	/// dispatcher objects.
	/// </summary>
	internal sealed class DispatcherSynchronizeInvoke : ISynchronizeInvoke
	{
		/// <summary>
		/// Creates an instance of the <see cref="DispatcherSynchronizeInvoke"/> class.
		/// </summary>
		/// <param name="dispatcher">The dispatcher object to which invocations are
		/// forwarded.</param>
		/// <exception cref="ArgumentNullException"><paramref name="dispatcher"/> is
		/// <see langword="null"/>.</exception>
		public DispatcherSynchronizeInvoke(Dispatcher dispatcher)
		{
			Check.IsNotNull(dispatcher, nameof(dispatcher));
			_dispatcher = dispatcher;
		}

		/// <summary>
		/// Always returns true.
		/// </summary>
		public bool InvokeRequired
		{
			get
			{
				// This always returns true, so callers always marshal through the dispatcher, even
				// when they are already on its thread.
				return true;
			}
		}

		/// <summary>
		/// Forwards to <see cref="Dispatcher.BeginInvoke(Delegate, object[])"/> and ignores the return value.
		/// </summary>
		public IAsyncResult? BeginInvoke(Delegate method, object?[]? args)
		{
			// The dispatcher operation is discarded and null is returned, so there is nothing to
			// wait on. EndInvoke is unsupported for the same reason.
			_ = _dispatcher.BeginInvoke(method, args);

			return null;
		}

		/// <summary>
		/// Not supported. Throws <see cref="NotSupportedException"/>.
		/// </summary>
		public object EndInvoke(IAsyncResult result)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Forwards to <see cref="Dispatcher.Invoke(Delegate, object[])"/>.
		/// </summary>
		public object? Invoke(Delegate method, object?[]? args)
		{
			// This blocks until the delegate has run on the dispatcher thread, and exceptions from
			// the delegate reach the caller.
			return _dispatcher.Invoke(method, args);
		}

		#region Private data members

		private readonly Dispatcher _dispatcher;

		#endregion
	}
}
