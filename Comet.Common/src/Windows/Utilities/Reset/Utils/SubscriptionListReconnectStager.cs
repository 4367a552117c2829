/*
 * Copies the exported project subscription list from the Export folder under local application
 * data into the Import folder beside it. The one public method first refuses to run while the
 * product is running, then returns nothing when no export list exists. The path helpers build
 * every location from the environment's local application data folder on each call.
 */
namespace Comet.Common.Windows.Utilities.Reset.Utils
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using Autodesk.Common.Logging;
	using Comet.Common.Contracts.Interfaces;
	using Comet.Common.Windows.Utilities.Reset.Exceptions;
	using IFileSystem = Comet.Common.Contracts.Interfaces.IFileSystem;

	sealed class SubscriptionListReconnectStager : ISubscriptionListReconnectStager
	{
		readonly IFileSystem _fileSystem;
		readonly IProductProcessUtils _productProcessUtils;
		readonly IEnvironment _environment;
		readonly ILogger _logger;

		public SubscriptionListReconnectStager(
			IFileSystem fileSystem,
			IProductProcessUtils productProcessUtils,
			IEnvironment environment,
			ILogger logger)
		{
			_fileSystem = fileSystem;
			_productProcessUtils = productProcessUtils;
			_environment = environment;
			_logger = logger.CreateContextLogger(new[] { "SubscriptionListReconnectStager" });
		}

		/// <summary>
		/// Returns the staged path, or an empty collection when there is no export list. A copy
		/// failure is logged and rethrown as UnableToStageReconnectException.
		/// </summary>
		public IReadOnlyCollection<string> StageReconnectForCurrentUser()
		{
			// This check comes before any file is touched, so a running product stops the staging
			// with nothing changed.
			_productProcessUtils.ThrowIfProductIsRunning();
			string exportListPath = GetExportListPath();
			string importListPath = GetImportListPath();

			if (!_fileSystem.FileExists(exportListPath))
			{
				return Array.Empty<string>();
			}

			try
			{
				// The Import folder may not exist after a reset, so it is created before the copy.
				// overwrite replaces any list staged earlier.
				_fileSystem.CreateDirectory(GetImportContainerPath());
				_fileSystem.CopyFile(exportListPath, importListPath, overwrite: true);
			}
			catch (Exception ex) when (ex is UnauthorizedAccessException || ex is IOException)
			{
				_logger.Error("Unable to stage the project subscription list for reconnect at {path}. {ex}", importListPath, ex);
				throw new UnableToStageReconnectException();
			}

			_logger.Info("Staged the project subscription list for reconnect at {path}", importListPath);
			return new[] { importListPath };
		}

		string GetExportListPath()
		{
			return Path.Combine(
				LocalAppData,
				@"Autodesk\Desktop Connector\Subscriptions\Export",
				"ProjectSubscriptions.json");
		}

		string GetImportListPath()
		{
			return Path.Combine(
				GetImportContainerPath(),
				"ProjectSubscriptions.json");
		}

		string GetImportContainerPath()
		{
			return Path.Combine(LocalAppData, @"Autodesk\Desktop Connector\Subscriptions\Import");
		}

		/// <summary>
		/// This is read again on every access, so all three paths follow the value the environment
		/// reports at that moment.
		/// </summary>
		string LocalAppData => _environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
	}
}
