using System.Collections.Generic;

namespace Autodesk.Common.IO
{
	/// <summary>
	/// Path and directory queries behind an interface.
	/// </summary>
	public interface IFileSystem
	{
		bool DirectoryExists(string path);

		IEnumerable<string> DirectoryGetDirectories(string path);

		string GetFileName(string path);

		string PathGetDirectoryName(string path);
	}
}
