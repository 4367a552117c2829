using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Common.Logging;

namespace Autodesk.Common.IO
{
	/// <summary>
	/// Directory operations behind an interface, so callers can be given another implementation.
	/// </summary>
	public interface IDirectory
	{
		DriveType GetPathDriveType(string path);

		bool IsDirectoryEmpty(string path);

		void DeleteDirectoryWithReadOnlyFiles(string path, bool recursive, bool contentsOnly,
			Func<string, HashSet<string>, object, Directory.DeleteFilterResult> okToDeleteFilter,
			object callbackData, HashSet<string> filesNotDeleted, ILogger logger);
	}
}
