using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using Autodesk.Common.IO;
using Autodesk.Common.Logging;
using Comet.Common.Utilities.ExtensionMethods;
using Comet.Common.Utilities.IO;

namespace Comet.Common.Utilities.Net
{
	/// <summary>
	///     Provides an event with file contents to listeners after downloading the file. 
	///     The event is raised only if it determines the file has changed since the last check.
	/// </summary>
	public sealed class PublicFileChangeNotifier : IDisposable
	{
		private readonly PublicFileDownloader _downloader;
		/// <summary>
		/// Created once with an infinite period. Each callback re-arms it as a one-shot, so
		/// callbacks never overlap.
		/// </summary>
		private Timer _updateTimer;
		private TimeSpan _updateInterval;
		private readonly object _checkLock = new object();
		private bool _isUpdateInProgress;
		/// <summary>
		/// Starts empty, so the first non-empty contents always count as changed.
		/// </summary>
		private string _lastFileContents = string.Empty;

		//properties lazy loaded on first need
		private FilePath _cachedFileLocation;
		private FilePath _defaultFileLocation;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Comet.Common.Utilities.Net.PublicFileChangeNotifier"/> class.
		/// </summary>
		/// <param name="proxyDownloader">The proxy downloader to use for downloading data from the network</param>
		/// <param name="uriOfFileToDownload">The URI of file to download.</param>
		/// <param name="fileContentValidator">Required. File content validator. Pass Null only if critical regression exist that can't be delayed until the a new version is released.</param>
		public PublicFileChangeNotifier(Uri uriOfFileToDownload, ProxyWrapper proxyDownloader, [JetBrains.Annotations.NotNull]IFileContentValidator fileContentValidator)
		{
			_downloader = new PublicFileDownloader(uriOfFileToDownload, proxyDownloader, fileContentValidator);
			TimeToWaitForInitialDownload = TimeSpan.FromSeconds(5);
		}

		internal PublicFileChangeNotifier(PublicFileDownloader downloader)
		{
			_downloader = downloader;
			TimeToWaitForInitialDownload = TimeSpan.FromSeconds(5);
		}

		public event EventHandler<DownloadCompleteEventArgs> DownloadComplete;

		/// <summary>
		/// Gets or sets the time to wait for initial download.
		/// </summary>
		/// <value>
		/// The time to wait for initial download.
		/// </value>
		public TimeSpan TimeToWaitForInitialDownload { get; set; }

		/// <summary>
		/// Specifying a cached location will result in working in a contingency
		/// state where the downloaded configuration file will on reload try to
		/// read from this cached location if the remote download doesn't exist.
		/// The reason for not defaulting this is that everytime we don't we then
		/// we risk polluting the cached location with invalid data (
		/// consider that our organization normally isn't directly impacted
		/// by problems we consider enhancements, a customer might be impacted
		/// in which case we then need to update the files in cache.)
		/// </summary>
		/// <param name="cacheLocation">The cache location.</param>
		/// <param name="defaultLocalLocationOfFile">Specifying a default location will result in working in a contingency state where the downloaded configuration file will on reload try to read from the local file system if the remote download doesn't exist.</param>
		/// <exception cref="System.ArgumentNullException">cacheLocation</exception>
		public void ConfigureFallbackCache(FolderPath cacheLocation, FilePath defaultLocalLocationOfFile)
		{
			if (cacheLocation == null)
			{
				throw new ArgumentNullException(nameof(cacheLocation));
			}

			if (!System.IO.Directory.Exists(cacheLocation))
			{
				System.IO.Directory.CreateDirectory(cacheLocation);
			}

			// The cache file name comes from the URI path with invalid characters stripped, so
			// each URI maps to a stable cache file.
			var fileName = Autodesk.Common.IO.File.RemoveInvalidFileNameCharacters(_downloader.UriOfFileToDownload.LocalPath);
			_cachedFileLocation = new FilePath(System.IO.Path.Combine(cacheLocation, fileName));
			_defaultFileLocation = defaultLocalLocationOfFile;
		}

		/// <summary>
		/// Starts monitoring the download URI for changes in contents.
		/// </summary>
		/// <param name="checkOnStart">if set to <c>true</c> check immediately on start.</param>
		/// <param name="updateInterval">The update interval.</param>
		public void StartMonitoring(bool checkOnStart, TimeSpan updateInterval)
		{
			if (_updateTimer == null)
			{
				// Created disarmed (-1, -1). The Change call below arms it.
				_updateTimer = new Timer(CheckForUpdateCallback, null, -1, -1);
			}

			_updateInterval = updateInterval;

			// timer is set to infinite wait - it is manually reset in check callback
			var waitBeforeCheck = checkOnStart ? this.TimeToWaitForInitialDownload : this._updateInterval;
			// Uses the initial wait or the interval once only. The period stays infinite and the
			// callback re-arms the timer.
			_updateTimer.Change((int)waitBeforeCheck.TotalMilliseconds, -1);
		}

		/// <summary>
		/// Turns off monitoring for changes in contents from the Download URI.
		/// </summary>
		public void StopMonitoring()
		{
			// Stopping disposes the timer. A later StartMonitoring creates a new one because
			// Dispose sets it to null.
			Dispose();
		}

		/// <summary>
		/// Changes the update interval of the underlying timer.
		/// </summary>
		/// <param name="updateInterval"> The new update interval.</param>
		public void ChangeUpdateInterval(TimeSpan updateInterval)
		{
			// Takes effect when the timer is next re-armed, not immediately.
			this._updateInterval = updateInterval;
		}

		/// <summary>
		/// Downloads from Download URI and raises updated event if contents have changed.
		/// </summary>
		/// <returns></returns>
		public DownloadCompleteEventArgs DownloadUpdateNow()
		{
			return CheckForUpdate();
		}

		private void CheckForUpdateCallback(object state)
		{
			// Dispose sets the timer to null, so a callback that was already queued exits here.
			if (_updateTimer == null)
			{
				//we've been disposed
				return;
			}

			// Skips the check while a manual DownloadUpdateNow is running, but the timer is still
			// re-armed below.
			if (!IsUpdateInProgress)
			{
				var updated = CheckForUpdate();

				if (DownloadComplete != null)
				{
					DownloadComplete(this, updated);
				}
			}

			//restart the timer
			try
			{
				_updateTimer?.Change((int)_updateInterval.TotalMilliseconds, -1);
			}
			catch (ObjectDisposedException)
			{
				//disposed from another thread while this check ran
			}
		}

		private DownloadCompleteEventArgs CheckForUpdate()
		{
			// Serialises timer-driven and manual checks, so _lastFileContents and the cache file
			// are never updated concurrently.
			lock (_checkLock)
			{
				_isUpdateInProgress = true;

				try
				{
					var downloadResults = _downloader.DownloadFile();
					var hasChanged = false;

					//sanity checking...
					if(downloadResults.Result == DownloadFileResult.Success &&
						!string.IsNullOrEmpty(downloadResults.FileContents))
					{
						// Only successful, non-empty downloads reach the change test. Anything
						// else falls back to disk.
						hasChanged = AcceptFileContents(downloadResults.FileContents);

						// The cache is rewritten only when contents change, so an unchanged
						// download leaves the cache file untouched.
						if(hasChanged && _cachedFileLocation != null)
						{
							System.IO.File.WriteAllText(_cachedFileLocation, downloadResults.FileContents);
						}

						return new DownloadCompleteEventArgs(downloadResults, hasChanged);
					}
					else
					{
						return RestoreCachedBackup(downloadResults);
					}
				}
				catch (Exception ex)
				{
					// Any exception, including one from writing the cache, is turned into an Error
					// result and handled by the fallback.
					return RestoreCachedBackup(new DownloadedFileInformation(DownloadFileResult.Error, ex));
				}
				finally
				{
					_isUpdateInProgress = false;
				}
			}
		}

		private bool AcceptFileContents(string fileContents)
		{
			// Ordinal comparison, so any difference in case or whitespace counts as a change.
			var shouldUpdate = _lastFileContents == null || !fileContents.Equals(_lastFileContents, StringComparison.Ordinal);
			_lastFileContents = fileContents;
			return shouldUpdate;
		}

		private DownloadCompleteEventArgs LoadResultsFromDisk(FilePath fileLocation, FileContentSource source, DownloadedFileInformation originalDownload)
		{
			if(fileLocation != null && System.IO.File.Exists(fileLocation))
			{
				var fileContents = System.IO.File.ReadAllText(fileLocation);

				// Disk contents go through the same validator as downloads, so a tampered or stale
				// cache is rejected rather than used.
				if(_downloader.FileContentValidator != null && !_downloader.FileContentValidator.IsValidFileContent(fileContents))
				{
					//doesn't contain the correct content
					return null;
				}

				// Disk contents also update _lastFileContents, so a later identical download
				// reports no change.
				var hasChanged = AcceptFileContents(fileContents);
				return new DownloadCompleteEventArgs(fileContents, hasChanged, source, originalDownload.Result, originalDownload.Error);
			}

			return null;
		}

		private DownloadCompleteEventArgs RestoreCachedBackup(DownloadedFileInformation downloadResults)
		{
			try
			{
				// Order is the cache first, then the default location, then a result with no
				// contents.
				var attemptOnCache = LoadResultsFromDisk(_cachedFileLocation, FileContentSource.CachedLocation, downloadResults);
				if (attemptOnCache == null)
				{
					//try default location if not found
					return LoadResultsFromDisk(_defaultFileLocation, FileContentSource.DefaultLocation, downloadResults)
					    ?? new DownloadCompleteEventArgs(downloadResults, hasChanged: false);
				}

				return attemptOnCache;
			}
			catch
			{
				// Any I/O failure while reading the fallbacks still yields the original download
				// result, never an exception.
				return new DownloadCompleteEventArgs(downloadResults, hasChanged: false);
			}
		}

		public bool IsUpdateInProgress
		{
			get { return _isUpdateInProgress; }
		}

		/// <inheritdoc />
		public void Dispose()
		{
			// Disposes first, then clears the reference, which the callback checks to detect
			// disposal.
			_updateTimer?.Dispose();
			_updateTimer = null;
		}
	}
}
