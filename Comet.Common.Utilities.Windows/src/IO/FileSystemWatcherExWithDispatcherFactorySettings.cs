using Comet.Common.Contracts.Interfaces;
using Autodesk.Extensions;

namespace Comet.Common.Utilities.IO
{
	/// <summary>
	/// Settings for <see cref="FileSystemWatcherExWithDispatcherFactory"/>
	/// </summary>
	public sealed class FileSystemWatcherExWithDispatcherFactorySettings : IFileSystemWatcherExFactorySettings
	{
		private readonly IFeatureFlags _featureFlags;

		/// <summary>
		/// Initializes a new instance of the <see cref="FileSystemWatcherExWithDispatcherFactorySettings" /> class.
		/// </summary>
		/// <param name="featureFlags">The feature flags.</param>
		public FileSystemWatcherExWithDispatcherFactorySettings(IFeatureFlags featureFlags)
		{
			Check.IsNotNull(featureFlags, nameof(featureFlags));
			_featureFlags = featureFlags;
		}

		/// <summary>
		/// Gets an indication if the file system watcher should use scanning mechanism
		/// </summary>
		/// <value>
		/// <c>true</c> if the file system watcher should use scanning mechanism; otherwise, <c>false</c>.
		/// </value>
		public bool UseScanning => _featureFlags.UseScanning;
	}
}
