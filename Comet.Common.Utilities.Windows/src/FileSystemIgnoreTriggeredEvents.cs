using System.Diagnostics.CodeAnalysis;

using Comet.Common.Contracts.FileSystem.Virtual;
using Comet.Common.Contracts.Interfaces;

using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Common.IO;
using Autodesk.Extensions;

namespace Comet.Common.Utilities
{
	/// <summary>
	/// Adds functionality to FileSystem which you can set to cause events triggered by
	/// subsequent FileSystem calls to be ignored by systems that can detect and act accordingly
	/// when a file system events occurs
	/// </summary>
	public sealed class FileSystemIgnoreTriggeredEvents : IFileSystemIgnoreTriggeredEvents
	{
		/// <summary>
		/// Creates a new instance of the <see cref="FileSystemIgnoreTriggeredEvents"/> class
		/// </summary>
		/// <param name="fileSystem"></param>
		/// <param name="ignoreCache"></param>
		public FileSystemIgnoreTriggeredEvents(IFileSystem fileSystem, IWorkspaceActivityIgnoreCache ignoreCache)
		{
			// Both dependencies are required; null throws here rather than at first use.
			Check.IsNotNull(fileSystem, nameof(fileSystem));
			Check.IsNotNull(ignoreCache, nameof(ignoreCache));
			_fileSystem = fileSystem;
			_ignoreCache = ignoreCache;
		}

		/// <summary>
		/// SafeDelete a file
		/// </summary>
		/// <remarks>
		/// Any operating system event triggered by FileSafeDelete will be told to ignore the event
		/// on next file system event
		/// </remarks>
		/// <param name="path">path to the file to be deleted</param>
		/// <param name="sendToRecycleBin">If Recycle Bin should be used</param>
		public void FileSafeDelete(string path, bool sendToRecycleBin)
		{
			// IMPORTANT: the order in which we ask the ignore cache to ignore events has consequences!
			// For a file deletion, we ask for the file to be ignored first then the directory. If by any chance
			// an event related to the deleted file arrives between the moment we ask for the file to be ignored
			// and the moment we ask for the directory to be ignored, the event will be incorrectly ignored. The
			// consequences of this would be that we would not detect a local change on that file, thus will not
			// recompute the local state, thus the next time a version check is performed the server workspace
			// will be out-of-date and the next operation - for example an online-remodel - will be blocked

			_ignoreCache.SkipNextEvent(
				new WorkspaceActivitySkipEvent(
					new FileSystemPath(path),
					WorkspaceActivityEventType.FileDeleted));

			// When files are deleted, we also get folder events for the enclosing directory
			// Add these event to ignore to the IgnoreCache as well
			var directoryPath = Path.GetDirectoryName(path);
			// GetDirectoryName returns null for a root path, and then no folder event is
			// registered. For example, C:\a\b.txt gives C:\a.
			if (!string.IsNullOrEmpty(directoryPath))
				_ignoreCache.SkipNextEvent(new WorkspaceActivitySkipEvent(new FileSystemPath(directoryPath), WorkspaceActivityEventType.FolderWritten));

			// The skips are registered before the delete so that the events the delete raises find
			// them already in the cache.
			try
			{
				_fileSystem.FileSafeDelete(path, sendToRecycleBin);
			}
			catch
			{
				// The delete failed, so no matching events will arrive. Leftover skips would
				// swallow the next genuine change on these paths. Removal uses equal events built
				// from the same path and type.
				_ignoreCache.RemoveSkipNextEvent(
					new WorkspaceActivitySkipEvent(
						new FileSystemPath(path),
						WorkspaceActivityEventType.FileDeleted));
				if (!string.IsNullOrEmpty(directoryPath))
					_ignoreCache.RemoveSkipNextEvent(new WorkspaceActivitySkipEvent(new FileSystemPath(directoryPath), WorkspaceActivityEventType.FolderWritten));

				throw;
			}
		}

		public void SetAttributes(string path, FileAttributes attributes)
		{
			WorkspaceActivitySkipEvent @event = new WorkspaceActivitySkipEvent(new FileSystemPath(path), WorkspaceActivityEventType.FolderWritten);

			try
			{
				// The skip is registered before the call so that the event it raises is
				// suppressed. The catch removes it again if the call throws.
				_ignoreCache.SkipNextEvent(@event);
				_fileSystem.SetAttributes(path, attributes);
			}
			catch
			{
				_ignoreCache.RemoveSkipNextEvent(@event);
				throw;
			}
		}

		/// <summary>
		/// Collects skip events for all files and subdirectories within the specified directory path.
		/// </summary>
		/// <remarks>
		/// This method recursively collects skip events for all files and subdirectories within the specified directory path.
		/// </remarks>
		/// <param name="directoryPath">The path of the directory whose contents will be processed for skip events.</param>
		/// <param name="skipEvents">The list to which the collected skip events will be added.</param>
		private void CollectSkipEventsForDirectoryContents(string directoryPath, List<WorkspaceActivitySkipEvent> skipEvents)
		{
			// A missing directory adds no events instead of throwing.
			if (!_fileSystem.DirectoryExists(directoryPath))
				return;

			// An access or IO failure stops collection for this directory, but events already
			// added stay in the list.
			try
			{
				AddSkipEventsForFiles(directoryPath, skipEvents);
				AddSkipEventsForSubdirectories(directoryPath, skipEvents);
			}
			catch (Exception ex) when (ex is UnauthorizedAccessException or DirectoryNotFoundException or IOException)
			{
				// Ignore these runtime exceptions
			}
		}

		/// <summary>
		/// Adds skip events for all files within the specified directory path.
		/// </summary>
		/// <param name="directoryPath">The path of the directory to process for file events.</param>
		/// <param name="skipEvents">The list to which the skip events will be added.</param>
		private void AddSkipEventsForFiles(string directoryPath, List<WorkspaceActivitySkipEvent> skipEvents)
		{
			IEnumerable<string> files = _fileSystem.GetDirectoryFiles(directoryPath);

			foreach (string file in files)
			{
				// Each file adds a pair, so the parent's FolderWritten entry appears once per
				// file. For example, 3 files give 6 entries.
				var @event = new WorkspaceActivitySkipEvent(new FileSystemPath(file), WorkspaceActivityEventType.FileDeleted);
				skipEvents.Add(@event);

				var directoryEvent = new WorkspaceActivitySkipEvent(new FileSystemPath(directoryPath), WorkspaceActivityEventType.FolderWritten);
				skipEvents.Add(directoryEvent);
			}
		}

		/// <summary>
		/// Adds skip events for all subdirectories within the specified directory path. 
		/// For each subdirectory, it adds skip events for both the subdirectory itself and its parent directory.
		/// </summary>
		/// <param name="directoryPath">The path of the directory whose subdirectories will be processed for skip events.</param>
		/// <param name="skipEvents">The list to which the skip events will be added.</param>
		private void AddSkipEventsForSubdirectories(string directoryPath, List<WorkspaceActivitySkipEvent> skipEvents)
		{
			IEnumerable<string> subDirectories = _fileSystem.GetSubDirectories(directoryPath);

			foreach (string subDirectory in subDirectories)
			{
				var @event = new WorkspaceActivitySkipEvent(new FileSystemPath(subDirectory), WorkspaceActivityEventType.FileDeleted);
				skipEvents.Add(@event);

				var directoryEvent = new WorkspaceActivitySkipEvent(new FileSystemPath(directoryPath), WorkspaceActivityEventType.FolderWritten);
				skipEvents.Add(directoryEvent);

				// Recursively collect skip events for the subdirectory's contents
				try
				{
					// Recursion goes as deep as the directory tree. A failure inside one
					// subdirectory leaves its siblings still processed.
					CollectSkipEventsForDirectoryContents(subDirectory, skipEvents);
				}
				catch (Exception ex) when (ex is UnauthorizedAccessException or DirectoryNotFoundException or IOException)
				{
					// Ignore these runtime exceptions
				}
			}
		}

		private readonly IFileSystem _fileSystem;
		private readonly IWorkspaceActivityIgnoreCache _ignoreCache;
	}
}
