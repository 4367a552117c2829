/*
 * Instance implementation of IDirectory over System.IO; deletion is passed unchanged to the static
 * Autodesk.Common.IO.Directory routine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Common.Logging;

namespace Autodesk.Common.IO.Implementation
{
	public sealed class Directory : IDirectory
	{
		public DriveType GetPathDriveType(string path)
		{
			// The path is made absolute before its root is taken, so a relative path is judged by
			// the drive of the current directory.
			return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(path))).DriveType;
		}

		public bool IsDirectoryEmpty(string path)
		{
			return !System.IO.Directory.EnumerateFileSystemEntries(path).Any();
		}

		public void DeleteDirectoryWithReadOnlyFiles(string path, bool recursive, bool contentsOnly,
			Func<string, HashSet<string>, object, IO.Directory.DeleteFilterResult> okToDeleteFilter,
			object callbackData, HashSet<string> filesNotDeleted, ILogger logger)
		{
			IO.Directory.DeleteDirectoryWithReadOnlyFiles(path, recursive, contentsOnly, okToDeleteFilter, callbackData, filesNotDeleted, logger);
		}
	}
}
