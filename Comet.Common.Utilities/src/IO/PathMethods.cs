/*
 * Thin wrappers over System.IO.Path that take typed path values and turn the string results back
 * into typed folder, relative-folder or name values through extension methods. In the directory
 * and file name methods a null input gives a null result instead of an exception.
 */
using Autodesk.Common.IO;
using Comet.Common.Contracts.FileSystem.Common;
using Comet.Common.Utilities.ExtensionMethods;
using System.Diagnostics.CodeAnalysis;

namespace Comet.Common.Utilities.IO
{
    /// <summary>Path methods</summary>
    [ExcludeFromCodeCoverage]
    public static class PathMethods
    {
        /// <summary>Gets the directory name.</summary>
        public static FolderPath? GetDirectoryName(IFileSystemPath fileSystemPath)
        {
            // Path.GetDirectoryName returns null both for a null input and for a root such as C:\,
            // so the result is null then; C:\a\b.txt gives C:\a.
            var path = System.IO.Path.GetDirectoryName(fileSystemPath?.Value);
            return path?.ToFolderPath();
        }

        /// <summary>Gets the directory name.</summary>
        public static FolderRelativePath? GetDirectoryName(IRelativePath relativePath)
        {
            var path = System.IO.Path.GetDirectoryName(relativePath?.Value);
            return path?.ToFolderRelativePath();
        }

        /// <summary>Gets the file name.</summary>
        [return: NotNullIfNotNull("relativePath")]
        public static FileSystemName? GetFileName(IRelativePath? relativePath)
        {
            var path = System.IO.Path.GetFileName(relativePath?.Value);
            // A null path yields null, matching the NotNullIfNotNull contract; docs\a.txt gives
            // a.txt.
            return path?.ToFileSystemName();
        }

        /// <summary>Gets the file name.</summary>
        [return: NotNullIfNotNull("fileSystemPath")]
        public static FileSystemName? GetFileName(IFileSystemPath? fileSystemPath)
        {
            var path = System.IO.Path.GetFileName(fileSystemPath?.Value);
            return path?.ToFileSystemName();
        }

        /// <summary>Gets the path root.</summary>
        public static FolderPath? GetPathRoot(FileSystemPath fileSystemPath)
        {
            // For C:\a\b the root is C:\.
            return System.IO.Path.GetPathRoot(fileSystemPath.Value).ToFolderPath();
        }

        /// <summary>Gets the file extension.</summary>
        public static string GetFileExtension(IFileSystemPath filePath) => System.IO.Path.GetExtension(filePath.Value);
    }
}
