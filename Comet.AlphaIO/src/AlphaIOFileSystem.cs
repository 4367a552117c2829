/*
 * Each member passes one call to System.IO with no added handling, so exceptions such as
 * DirectoryNotFoundException from GetDirectories reach the caller unchanged.
 */
using System.Collections.Generic;
using System.IO;
using Autodesk.Common.IO;

namespace Comet.AlphaIO
{
	/// <summary>
	/// Autodesk.Common.IO.IFileSystem over System.IO.
	/// </summary>
	public sealed class AlphaIOFileSystem : IFileSystem
	{
		public bool DirectoryExists(string path) => System.IO.Directory.Exists(path);

		public IEnumerable<string> DirectoryGetDirectories(string path) => System.IO.Directory.GetDirectories(path);

		public string GetFileName(string path) => Path.GetFileName(path);

		public string PathGetDirectoryName(string path) => Path.GetDirectoryName(path);
	}
}
