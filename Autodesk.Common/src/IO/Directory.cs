using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Common.Logging;

namespace Autodesk.Common.IO
{
	/// <summary>
	/// Directory removal that also takes read-only files and folders.
	/// </summary>
	public static class Directory
	{
		/// <summary>
		/// What a filter decides for one file or folder of the tree being removed.
		/// </summary>
		public enum DeleteFilterResult
		{
			Delete,
			Skip,
		}

		/// <summary>
		/// The folder of the program's entry assembly.
		/// </summary>
		public static string AssemblyDirectory => Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);

		public static void DeleteDirectoryWithReadOnlyFiles(string path, bool recursive)
		{
			var filesNotDeleted = new HashSet<string>();
			DeleteDirectoryWithReadOnlyFiles(path, recursive, false, null, null, filesNotDeleted);
			if (filesNotDeleted.Count > 0)
			{
				throw new IOException($"Unable to delete {filesNotDeleted.Count} item(s) under '{path}'.");
			}
		}

		public static void DeleteDirectoryWithReadOnlyFiles(string path, bool recursive, bool contentsOnly,
			Func<string, HashSet<string>, object, DeleteFilterResult> okToDeleteFilter,
			object callbackData, HashSet<string> filesNotDeleted)
		{
			DeleteDirectoryWithReadOnlyFiles(path, recursive, contentsOnly, okToDeleteFilter, callbackData, filesNotDeleted, null);
		}

		/// <summary>
		/// Removes the files, then (when recursive) the subfolders, then the folder itself unless
		/// contentsOnly. Read-only attributes are cleared first. Every path that could not be removed,
		/// or that the filter skipped, is added to filesNotDeleted; the folders above it stay too and
		/// are listed as well. Nothing is thrown for a single failure.
		/// </summary>
		public static void DeleteDirectoryWithReadOnlyFiles(string path, bool recursive, bool contentsOnly,
			Func<string, HashSet<string>, object, DeleteFilterResult> okToDeleteFilter,
			object callbackData, HashSet<string> filesNotDeleted, ILogger logger)
		{
			if (!System.IO.Directory.Exists(path))
			{
				return;
			}

			bool allRemoved = true;
			foreach (var file in GetEntries(() => System.IO.Directory.GetFiles(path), path, filesNotDeleted, logger))
			{
				allRemoved &= DeleteEntry(file, okToDeleteFilter, callbackData, filesNotDeleted, logger, () =>
				{
					ClearReadOnly(file);
					System.IO.File.Delete(file);
				});
			}

			var subDirectories = GetEntries(() => System.IO.Directory.GetDirectories(path), path, filesNotDeleted, logger);
			if (recursive)
			{
				foreach (var subDirectory in subDirectories)
				{
					if (IsSkipped(subDirectory, okToDeleteFilter, callbackData, filesNotDeleted))
					{
						allRemoved = false;
						continue;
					}
					DeleteDirectoryWithReadOnlyFiles(subDirectory, true, false, okToDeleteFilter, callbackData, filesNotDeleted, logger);
					allRemoved &= !System.IO.Directory.Exists(subDirectory);
				}
			}
			else if (subDirectories.Length > 0)
			{
				allRemoved = false;
			}

			if (!contentsOnly)
			{
				if (allRemoved && !filesNotDeleted.Contains(path))
				{
					DeleteEntry(path, null, callbackData, filesNotDeleted, logger, () =>
					{
						ClearReadOnly(path);
						System.IO.Directory.Delete(path, false);
					});
				}
				else
				{
					filesNotDeleted.Add(path);
				}
			}
		}

		static string[] GetEntries(Func<string[]> list, string path, HashSet<string> filesNotDeleted, ILogger logger)
		{
			try
			{
				return list();
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
			{
				logger?.Log(LogType.Error, null, null, ex, "Unable to list {Path}", path);
				filesNotDeleted.Add(path);
				return new string[0];
			}
		}

		static bool DeleteEntry(string path, Func<string, HashSet<string>, object, DeleteFilterResult> okToDeleteFilter,
			object callbackData, HashSet<string> filesNotDeleted, ILogger logger, Action delete)
		{
			if (IsSkipped(path, okToDeleteFilter, callbackData, filesNotDeleted))
			{
				return false;
			}
			try
			{
				delete();
				return true;
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
			{
				logger?.Log(LogType.Error, null, null, ex, "Unable to delete {Path}", path);
				filesNotDeleted.Add(path);
				return false;
			}
		}

		/// <summary>
		/// True, with the path recorded as not deleted, when the filter says to keep it.
		/// </summary>
		static bool IsSkipped(string path, Func<string, HashSet<string>, object, DeleteFilterResult> okToDeleteFilter,
			object callbackData, HashSet<string> filesNotDeleted)
		{
			if (okToDeleteFilter == null || okToDeleteFilter(path, filesNotDeleted, callbackData) != DeleteFilterResult.Skip)
			{
				return false;
			}
			filesNotDeleted.Add(path);
			return true;
		}

		internal static void ClearReadOnly(string path)
		{
			var attributes = System.IO.File.GetAttributes(path);
			if (attributes.HasFlag(FileAttributes.ReadOnly))
			{
				System.IO.File.SetAttributes(path, attributes & ~FileAttributes.ReadOnly);
			}
		}
	}
}
