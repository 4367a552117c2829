using System;
using System.Windows.Threading;

namespace Comet.Common.Utilities
{
	/// <summary>
	/// Runs work on a dispatcher's thread.
	/// </summary>
	public static class DispatcherUtil
	{
		/// <summary>
		/// Runs the action at once when the caller is on the dispatcher's thread, or when there is no
		/// dispatcher; otherwise queues it on the dispatcher and returns without waiting.
		/// </summary>
		public static void DispatcherCheckAccessAndBeginInvokeIfNecessary(Dispatcher dispatcher, Action action)
		{
			DispatcherCheckAccessAndBeginInvokeIfNecessary(dispatcher, action, DispatcherPriority.Normal);
		}

		/// <summary>
		/// As above; the priority applies only when the action is queued.
		/// </summary>
		public static void DispatcherCheckAccessAndBeginInvokeIfNecessary(Dispatcher dispatcher, Action action, DispatcherPriority priority)
		{
			if (dispatcher == null || dispatcher.CheckAccess())
			{
				action();
				return;
			}

			_ = dispatcher.BeginInvoke(action, priority);
		}
	}
}
