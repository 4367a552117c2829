/*
 * Resets the product's local database in two steps. RunDatabaseResetPreflightCheck moves the live
 * Data folder aside by renaming it with a time stamp suffix, and reports success or failure in its
 * result instead of throwing for common IO errors. ResetCurrentUser later deletes every sibling
 * folder whose name starts with Data_. That removes renamed copies from this and any earlier
 * preflight, while a plain Data folder is left alone. Both steps first make sure the product
 * process is not running, and both find the container under the user's local application data
 * folder.
 */
namespace Comet.Common.Windows.Utilities.Reset.Utils
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using Autodesk.Common.Logging;
	using Autodesk.Extensions;
	using Comet.Common.Contracts.Interfaces;
	using Comet.Common.Utilities.Interfaces;
	using Comet.Common.Windows.Utilities.Reset.Exceptions;
	using IEnvironment = Comet.Common.Contracts.Interfaces.IEnvironment;

	sealed class DatabaseResetter : IDatabaseResetter
	{
		readonly string DatabaseContainerRelativePath = @"Autodesk\Desktop Connector";
		readonly string DatabaseFolderName = "Data";
		readonly IFileSystem _fileSystem;
		readonly IProductProcessUtils _productProcessUtils;
		readonly IFileSystemUtils _fileSystemUtils;
		readonly IEnvironment _environment;
		readonly ILogger _logger;

		public DatabaseResetter(IFileSystem fileSystem, IFileSystemUtils fileSystemUtils, IProductProcessUtils productProcessUtils, IEnvironment environment, ILogger logger)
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
			// Log entries from this class are tagged with a fixed context name.
			_logger = logger.CreateContextLogger(new[] { "DatabaseResetter" });
		}

		public DatabaseResetterResult ResetCurrentUser()
		{
			_productProcessUtils.ThrowIfProductIsRunning();

			var removed = DeleteAnyRenamedDatabasesIfExist();
			return new DatabaseResetterResult(removed);
		}

		public DatabaseResetterResult RunDatabaseResetPreflightCheck()
		{
			_productProcessUtils.ThrowIfProductIsRunning();

			// Keys are case-insensitive, the way Windows treats paths. The dictionary holds at
			// most one entry, since only the one canonical folder is checked.
			var renameList = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			var renameFailed = new List<string>();

			var canonicalPath = Path.Combine(GetDatabaseContainerPath(), DatabaseFolderName);
			if (_fileSystem.DirectoryExists(canonicalPath))
			{
				// Invariant culture keeps the digits and their order fixed whatever the user's
				// locale. Data becomes Data_ followed by year, month, day, hour, minute and second
				// in local time.
				var stamp = DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
				var renamedPath = $"{canonicalPath}_{stamp}";

				// The \\?\ prefix hands the paths to Windows in extended-length form, which lifts
				// the usual path length limit for the move. The logged and returned paths stay in
				// normal form.
				var sourcePathLP = @"\\?\" + canonicalPath;
				var destPathLP = @"\\?\" + renamedPath;

				try
				{
					_fileSystem.DirectoryMove(sourcePathLP, destPathLP);
					_logger.Info("Database preflight rename from {source} to {destination}", canonicalPath, renamedPath);
					renameList[canonicalPath] = renamedPath;
				}
				catch (Exception ex) when (ex is UnauthorizedAccessException
										   || ex is PathTooLongException
										   || ex is DirectoryNotFoundException
										   || ex is NotSupportedException
										   || ex is IOException)
				{
					// Only the IO-related exceptions in the filter become a recorded rename
					// failure. Any other exception propagates to the caller.
					_logger.Error("Unable to rename database directory at {source}. {ex}", canonicalPath, ex);
					renameFailed.Add(canonicalPath);
				}
			}

			// With no Data folder present, both collections come back empty.
			return new DatabaseResetterResult(renameList, renameFailed);
		}

		IReadOnlyCollection<string> DeleteAnyRenamedDatabasesIfExist()
		{
			var databaseContainer = GetDatabaseContainerPath();
			if (!_fileSystem.DirectoryExists(databaseContainer))
			{
				return new List<string>();
			}

			// The canonical Data folder never matches here, because its name lacks the underscore.
			var renamedDatabasePaths = _fileSystem.GetSubDirectories(databaseContainer)
				.Where(IsRenamedDatabase);

			var removedDatabasePaths = new List<string>();
			var unremovedDatabasePaths = new List<string>();

			foreach (var renamedDatabasePath in renamedDatabasePaths)
			{
				// Every candidate is attempted even after one fails. Leftovers from all of them
				// are gathered, so a single exception reports everything that could not be
				// removed.
				var dirsRemaining = _fileSystemUtils.DeleteDirectoryWithReadOnlyFiles(renamedDatabasePath, _logger);
				if (!dirsRemaining.Any())
				{
					removedDatabasePaths.Add(renamedDatabasePath);
				}
				else
				{
					unremovedDatabasePaths.AddRange(dirsRemaining);
				}
			}

			if (unremovedDatabasePaths.Count > 0)
			{
				throw new UnableToRemoveFilesException(unremovedDatabasePaths);
			}

			return removedDatabasePaths;
		}

		bool IsRenamedDatabase(string fullPath)
		{
			return Path.GetFileName(fullPath).StartsWith(DatabaseFolderName + "_", StringComparison.OrdinalIgnoreCase);
		}

		string GetDatabaseContainerPath()
		{
			return Path.Combine(_environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), DatabaseContainerRelativePath);
		}
	}

	/// <summary>
	/// Each constructor fills the collections it is not given with empty ones. Given non-null
	/// arguments, callers can read all three properties without a null check. Preflight uses the
	/// renamed-plus-failed form and reset uses the removed-only form.
	/// </summary>
	public sealed class DatabaseResetterResult
	{
		/// <summary>
		/// Paths of the database directories that were removed.
		/// </summary>
		public IReadOnlyCollection<string> RemovedDatabaseDirectories { get; }

		/// <summary>
		/// Dictionary containing the original path as key to the newly moved path.
		/// </summary>
		public IReadOnlyDictionary<string, string> RenamedDatabaseDirectories { get; }

		/// <summary>
		/// Paths of the database directories that were unable to be Renamed.
		/// </summary>
		public IReadOnlyCollection<string> RenameFailedDatabaseDirectories { get; }

		public DatabaseResetterResult(
			IReadOnlyCollection<string> removedDatabaseDirectories,
			IReadOnlyDictionary<string, string> renamedDatabaseDirectories,
			IReadOnlyCollection<string> renameFailedDatabaseDirectories)
		{
			this.RemovedDatabaseDirectories = removedDatabaseDirectories;
			this.RenamedDatabaseDirectories = renamedDatabaseDirectories;
			this.RenameFailedDatabaseDirectories = renameFailedDatabaseDirectories;
		}

		public DatabaseResetterResult(IReadOnlyCollection<string> removedDatabaseDirectories)
			: this(removedDatabaseDirectories, new Dictionary<string, string>(), new List<string>())
		{
		}

		public DatabaseResetterResult(IReadOnlyDictionary<string, string> renamedDatabaseDirectories)
			: this(new List<string>(), renamedDatabaseDirectories, new List<string>())
		{
		}

		public DatabaseResetterResult(
			IReadOnlyDictionary<string, string> renamedDatabaseDirectories,
			IReadOnlyCollection<string> renameFailedDatabaseDirectories)
			: this(new List<string>(),
					renamedDatabaseDirectories,
					renameFailedDatabaseDirectories)
		{
		}
	}
}
