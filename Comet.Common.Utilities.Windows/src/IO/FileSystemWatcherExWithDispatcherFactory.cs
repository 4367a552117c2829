using Autodesk.Extensions;

namespace Comet.Common.Utilities.IO
{
	/// <summary>
	/// Creates instances of <see cref="FileSystemWatcherExWithDispatcher"/>
	/// </summary>
	public sealed class FileSystemWatcherExWithDispatcherFactory : IFileSystemWatcherExFactory
	{
		/// <summary>
		/// 64 MiB buffer, so many changes can arrive before the buffer overflows and the Error
		/// event fires.
		/// </summary>
		private const int InternalBufferSize = 64 * 1024 * 1024;

		private readonly bool _useScanning;

		/// <summary>
		/// Initializes a new instance of the <see cref="FileSystemWatcherExWithDispatcherFactory" /> class.
		/// </summary>
		/// <param name="settings">The settings.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="settings"/> is <c>null</c>.</exception>
		public FileSystemWatcherExWithDispatcherFactory(IFileSystemWatcherExFactorySettings settings)
		{
			Check.IsNotNull(settings, nameof(settings));
			_useScanning = settings.UseScanning;
		}

		/// <summary>
		/// Creates a file system watcher monitoring a specified directory.
		/// </summary>
		/// <param name="path">Path of the directory to watch</param>
		/// <returns>An instance of <see cref="FileSystemWatcherExWithDispatcher"/>.</returns>
		public IFileSystemWatcherEx Create(string path)
		{
			// When scanning is on, the second argument is false. When it is off, the argument is
			// true.
			return Create(new FileSystemWatcherEx(path, !_useScanning));
		}

		private IFileSystemWatcherEx Create(IFileSystemWatcherEx watcher)
		{
			// The buffer size is applied after construction, through the property that forwards to
			// the inner watcher.
			return new FileSystemWatcherExWithDispatcher(watcher) { InternalBufferSize = InternalBufferSize };
		}
	}
}
