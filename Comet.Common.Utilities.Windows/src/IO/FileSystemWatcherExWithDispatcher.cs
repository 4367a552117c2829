using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using Autodesk.Common.Exceptions;
using Comet.Common.Contracts.Interfaces;
using Comet.Common.Utilities.ExtensionMethods;
using DispatcherPriority = System.Windows.Threading.DispatcherPriority;
using Dispatcher = System.Windows.Threading.Dispatcher;

namespace Comet.Common.Utilities.IO
{
	/// <summary>
	/// File system watcher which uses dispatcher to synchronize method invocations
	/// </summary>
	/// <seealso cref="IFileSystemWatcherEx" />
	/// <seealso cref="System.IDisposable" />
	public sealed class FileSystemWatcherExWithDispatcher : IFileSystemWatcherEx
	{
		private readonly IFileSystemWatcherEx _watcher;
		private readonly Dispatcher _dispatcher;

		/// <summary>
		/// Occurs when [deleted].
		/// </summary>
		public event FileSystemWatcherExDelegates.FileSystemEventHandlerEx Deleted
		{
			add
			{
				_watcher.Deleted += value;
			}
			remove
			{
				_watcher.Deleted -= value;
			}
		}

		/// <summary>
		/// Occurs when [created].
		/// </summary>
		public event FileSystemWatcherExDelegates.FileSystemEventHandlerEx Created
		{
			add
			{
				_watcher.Created += value;
			}
			remove
			{
				_watcher.Created -= value;
			}
		}

		/// <summary>
		/// Occurs when [changed].
		/// </summary>
		public event FileSystemWatcherExDelegates.FileSystemEventHandlerEx Changed
		{
			add
			{
				_watcher.Changed += value;
			}
			remove
			{
				_watcher.Changed -= value;
			}
		}

		/// <summary>
		/// Occurs when [renamed].
		/// </summary>
		public event FileSystemWatcherExDelegates.RenamedEventHandlerEx Renamed
		{
			add
			{
				_watcher.Renamed += value;
			}
			remove
			{
				_watcher.Renamed -= value;
			}
		}

		/// <summary>
		/// Occurs when an error occurred in the monitored directory.
		/// </summary>
		public event ErrorEventHandler Error
		{
			add
			{
				_watcher.Error += value;
			}
			remove
			{
				_watcher.Error -= value;
			}
		}

		/// <summary>
		/// Gets or sets the filter.
		/// </summary>
		/// <value>
		/// The filter.
		/// </value>
		public NotifyFilters NotifyFilter
		{
			get { return _watcher.NotifyFilter; }
			set
			{
				_watcher.NotifyFilter = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [enable raising events].
		/// </summary>
		/// <value>
		///   <c>true</c> if [enable raising events]; otherwise, <c>false</c>.
		///   </value>
		public bool EnableRaisingEvents
		{
			get { return _watcher.EnableRaisingEvents; }
			set { _watcher.EnableRaisingEvents = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [include subdirectories].
		/// </summary>
		/// <value>
		///   <c>true</c> if [include subdirectories]; otherwise, <c>false</c>.
		///   </value>
		public bool IncludeSubdirectories
		{
			get { return _watcher.IncludeSubdirectories; }
			set { _watcher.IncludeSubdirectories = value; }
		}

		/// <summary>
		/// Gets or sets the size of the internal buffer.
		/// </summary>
		/// <value>
		/// The size of the internal buffer.
		/// </value>
		public int InternalBufferSize
		{
			get { return _watcher.InternalBufferSize; }
			set { _watcher.InternalBufferSize = value; }
		}

		/// <summary>
		/// Gets or sets the synchronizing object.
		/// </summary>
		/// <value>
		/// The synchronizing object.
		/// </value>
		public ISynchronizeInvoke SynchronizingObject
		{
			get { return _watcher.SynchronizingObject; }
			set { _watcher.SynchronizingObject = value; }
		}

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="FileSystemWatcherExWithDispatcher" /> class.
		/// </summary>
		/// <param name="fileSystemWatcher">The file system watcher.</param>
		public FileSystemWatcherExWithDispatcher(IFileSystemWatcherEx fileSystemWatcher)
		{
			// Every instance starts its own background dispatcher thread, which runs until
			// Dispose.
			_watcher = fileSystemWatcher;
			_dispatcher = InitializeDispatcher();
			InitializeWatcher(_dispatcher);
		}

		private void InitializeWatcher(Dispatcher dispatcher)
		{
			// Raising events through the dispatcher queues handlers one at a time on that thread
			// instead of on watcher threads.
			_watcher.SynchronizingObject = new DispatcherSynchronizeInvoke(dispatcher);
		}

		private static Dispatcher InitializeDispatcher()
		{
			Dispatcher changeDispatcher = null;
			using (var changeDispatcherStarted = new ManualResetEvent(false))
			{
				// Create a thread that is used to communicate file system events in queued mode instead of instantly
				new Thread(obj =>
				{
					// CurrentDispatcher creates the dispatcher for this new thread. It must be
					// captured before Dispatcher.Run blocks.
					changeDispatcher = Dispatcher.CurrentDispatcher;
					changeDispatcherStarted.Set();
					Dispatcher.Run();
				})
				{ IsBackground = true }.Start();

				// Blocks until the thread has published its dispatcher, so the variable is set
				// when it is read below.
				changeDispatcherStarted.WaitOne();

				return changeDispatcher.GetNonNullOrThrow(nameof(changeDispatcher), nameof(InitializeDispatcher));
			}
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			// Stops the watcher before shutting down the dispatcher, so no new events are queued
			// to a dead thread.
			_watcher.Dispose();
			_dispatcher.BeginInvokeShutdown(DispatcherPriority.Normal);
		}
	}
}
