/*
 * Removes the current user's per-user configuration folders for the product. ResetCurrentUser
 * first refuses to run while the product process is up. GetProductConfigDirs then lists two kinds
 * of folder under the expanded local data root, and each one is passed to DeleteDirectory in turn.
 * The folder list is fully built before any deletion starts. Deletion stops at the first folder
 * that leaves anything behind, which throws instead of returning a result.
 */
namespace Comet.Common.Utilities.Reset.Utils
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Autodesk.Common.IO;
	using Autodesk.Common.Logging;
	using Autodesk.Extensions;
	using Comet.Common.Contracts.Interfaces;
	using Comet.Common.Utilities.Interfaces;
	using Comet.Common.Windows.Utilities.Reset.Exceptions;
	using IEnvironment = Comet.Common.Contracts.Interfaces.IEnvironment;
	using IFileSystem = Autodesk.Common.IO.IFileSystem;

	sealed partial class ConfigResetter : IConfigResetter
	{
		readonly IFileSystem _fileSystem;

		readonly IProductProcessUtils _productProcessUtils;

		readonly IFileSystemUtils _fileSystemUtils;

		readonly IEnvironment _environment;

		readonly ILogger _logger;

		/// <summary>
		/// Holds the environment-variable form of the data root. GetProductConfigDirs expands it
		/// through IEnvironment on every call, so the path follows the current user's profile.
		/// </summary>
		readonly string ADataPath = @"%localappdata%\Autodesk\";
		readonly string InstanceXmlPath = @"Desktop Connector";
		readonly string InstanceXmlNameStart = "v";
		readonly string UserXmlFolderNameStart = "DesktopConnector.Applicat_Url_";

		public ConfigResetter(IFileSystem fileSystem, IFileSystemUtils fileSystemUtils, IProductProcessUtils productProcessUtils, IEnvironment environment, ILogger logger)
		{
			Check.IsNotNull(fileSystem, nameof(fileSystem));
			Check.IsNotNull(productProcessUtils, nameof(productProcessUtils));
			Check.IsNotNull(fileSystemUtils, nameof(fileSystemUtils));
			Check.IsNotNull(environment, nameof(environment));
			Check.IsNotNull(logger, nameof(logger));

			_fileSystem = fileSystem;
			_fileSystemUtils = fileSystemUtils;
			_productProcessUtils = productProcessUtils;
			_environment = environment;
			_logger = logger;
		}

		public ConfigResetterResult ResetCurrentUser()
		{
			_productProcessUtils.ThrowIfProductIsRunning();

			// ToList forces every deletion right here, in list order. If a later folder fails, the
			// earlier ones are already gone and the exception takes the place of the result.
			var removed = GetProductConfigDirs()
				.Select(DeleteDirectory)
				.ToList();
			return new ConfigResetterResult(removed);
		}

		string DeleteDirectory(string pathToRemove)
		{
			// An empty remaining list is the only sign of success. Any path still present becomes
			// an UnableToRemoveFilesException that carries those paths.
			var dirsRemaining = _fileSystemUtils.DeleteDirectoryWithReadOnlyFiles(pathToRemove, _logger);
			if (dirsRemaining.Any())
			{
				throw new UnableToRemoveFilesException(dirsRemaining);
			}
			return pathToRemove;
		}

		/// <summary>
		/// The instance folders under the product's data folder ("v" and a number, such as "v2")
		/// and the per-user settings folders beside it (named after the tray application).
		/// </summary>
		IEnumerable<string> GetProductConfigDirs()
		{
			var dataPath = _environment.ExpandEnvironmentVariables(ADataPath);
			var instanceXmlPath = System.IO.Path.Combine(dataPath, InstanceXmlPath);
			return GetSubDirectories(instanceXmlPath).Where(IsInstanceXmlPath)
				.Concat(GetSubDirectories(dataPath).Where(IsUserXmlFolder))
				.ToList();
		}

		IEnumerable<string> GetSubDirectories(string path)
		{
			// A missing folder yields no entries rather than an exception, so a user with no such
			// data gets an empty result.
			return _fileSystem.DirectoryExists(path) ? _fileSystem.DirectoryGetDirectories(path) : Enumerable.Empty<string>();
		}

		internal bool IsInstanceXmlPath(string path)
		{
			var fileName = _fileSystem.GetFileName(path);
			bool startsWithCorrectPrefix = fileName.StartsWith(InstanceXmlNameStart, StringComparison.InvariantCultureIgnoreCase);
			// Example: v2 and V10 both pass, since the prefix test ignores case and only the last
			// character must be a digit. A folder named version fails on its final n.
			bool lastIsNumber = char.IsDigit(fileName[fileName.Length - 1]);
			return startsWithCorrectPrefix && lastIsNumber;
		}

		internal bool IsUserXmlFolder(string path)
		{
			var foldername = _fileSystem.GetFileName(path);
			// This is a prefix match only and ignores case, so any suffix after the prefix
			// qualifies.
			return foldername.StartsWith(UserXmlFolderNameStart, StringComparison.InvariantCultureIgnoreCase);
		}
	}

	/// <summary>
	/// Carries the deleted folder paths in the order they were deleted.
	/// </summary>
	public sealed class ConfigResetterResult
	{
		public IEnumerable<string> RemovedDirectories { get; }

		public ConfigResetterResult(IEnumerable<string> removedDirectories)
		{
			Check.IsNotNull(removedDirectories, nameof(removedDirectories));

			RemovedDirectories = removedDirectories;
		}
	}
}
