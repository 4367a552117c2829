using System;
using Autodesk.Common.IO;
using NullableReferenceTypesSupport;

namespace Comet.Common.Utilities.ExtensionMethods
{
    /// <summary>
    /// Extension methods for extended and non-extended paths.
    /// </summary>
    public static class ExtendedPathExtensions
    {
        /// <summary>
        /// Prefix of a path that has been converted to an extended path.
        /// </summary>
        private const string ExtendedPathPrefix = @"\\?\";

        #region Extensions on IFileSystemPath

        /// <summary>
        /// Gets the extended path.
        /// </summary>
        /// <param name="fileSystemPath">The file system path instance.</param>
        /// <returns>Returns the extended path.</returns>
        public static string GetExtendedPath(this IFileSystemPath fileSystemPath)
        {
            return ConvertToExtendedPath(fileSystemPath.Value);
        }

        /// <summary>
        /// Gets the extended path.
        /// </summary>
        /// <param name="path">The file system path string.</param>
        /// <returns>Returns the extended path.</returns>
        public static string GetExtendedPath(this string path)
        {
            return ConvertToExtendedPath(path);
        }

        #endregion

        #region Extensions on FileSystemPath

        /// <summary>
        /// Gets the extended file system path.
        /// </summary>
        /// <param name="fileSystemPath">The file system path instance.</param>
        /// <returns>Returns the extended file system path.</returns>
        public static FileSystemPath GetExtendedFileSystemPath(this FileSystemPath fileSystemPath)
        {
            return new FileSystemPath(ConvertToExtendedPath(fileSystemPath.Value));
        }

        /// <summary>
        /// Gets the non-extended file system path.
        /// </summary>
        /// <param name="fileSystemPath">The file system path instance.</param>
        /// <returns>Returns the non-extended file system path.</returns>
        public static FileSystemPath GetNonExtendedFileSystemPath(this FileSystemPath fileSystemPath)
        {
            return new FileSystemPath(ConvertToNonExtendedPath(fileSystemPath.Value));
        }

        #endregion

        #region Extensions on FolderPath

        /// <summary>
        /// Gets the extended folder path.
        /// </summary>
        /// <param name="folderPath">The folder path instance.</param>
        /// <returns>Returns the extended folder path.</returns>
        public static FolderPath GetExtendedFolderPath(this FolderPath folderPath)
        {
            return new FolderPath(ConvertToExtendedPath(folderPath.Value));
        }

        /// <summary>
        /// Gets the non-extended folder path.
        /// </summary>
        /// <param name="folderPath">The folder path instance.</param>
        /// <returns>Returns the non-extended folder path.</returns>
        public static FolderPath GetNonExtendedFolderPath(this FolderPath folderPath)
        {
            return new FolderPath(ConvertToNonExtendedPath(folderPath.Value));
        }

        #endregion

        #region Extensions on FilePath

        /// <summary>
        /// Gets the extended file path.
        /// </summary>
        /// <param name="filePath">The file path instance.</param>
        /// <returns>Returns the extended file path.</returns>
        public static FilePath GetExtendedFilePath(this FilePath filePath)
        {
            return new FilePath(ConvertToExtendedPath(filePath.Value));
        }

        /// <summary>
        /// Gets the non-extended file path.
        /// </summary>
        /// <param name="filePath">The file path instance.</param>
        /// <returns>Returns the non-extended file path.</returns>
        public static FilePath GetNonExtendedFilePath(this FilePath filePath)
        {
            return new FilePath(ConvertToNonExtendedPath(filePath.Value));
        }

        #endregion

        #region File System Path Extensions

        /// <summary>
        /// Returns true if the path is an extended path.
        /// </summary>
        /// <param name="fileSystemPath">The file system path instance.</param>
        /// <returns>Returns true if the specified path is an extended path. Returns false otherwise.</returns>
        public static bool IsExtendedPath(this FileSystemPath fileSystemPath)
        {
            // This check uses the current culture, while the helpers below compare ordinally.
            return fileSystemPath.Value.StartsWith(ExtendedPathPrefix);
        }

        /// <summary>
        /// Gets the non-extended path.
        /// </summary>
        /// <param name="path">The file system path string.</param>
        /// <returns>Returns the non-extended path.</returns>
        public static string GetNonExtendedPath(this string path)
        {
            return ConvertToNonExtendedPath(path);
        }

        /// <summary>
        /// Equals the paths instance after removing the extended path prefix for both first and second path. 
        /// </summary>
        /// <param name="pathA">Path to compare.</param>
        /// <param name="pathB">The path to compare with.</param>
        /// <returns>Returns true if the specified paths without the prefix are equal. Returns false otherwise.</returns>
        public static bool EqualsWhenNonExtended(this FileSystemPath pathA, FileSystemPath pathB)
        {
            // The prefix is removed from both sides first, so "\\?\C:\a" equals "C:\a".
            return pathA.GetNonExtendedFileSystemPath().Equals(pathB.GetNonExtendedFileSystemPath());
        }

        #endregion

        #region Helper methods

        private static string ConvertToExtendedPath(string path)
        {
            // The prefix is added at most once, which makes the conversion idempotent.
            if (!path.StartsWith(ExtendedPathPrefix, StringComparison.Ordinal))
            {
                return ExtendedPathPrefix + path;
            }

            return path;
        }

        private static string ConvertToNonExtendedPath(string path)
        {
            if (path.StartsWith(ExtendedPathPrefix, StringComparison.Ordinal))
            {
                // Only one leading prefix is removed. Any other UNC form is left as is.
                return path.Substring(ExtendedPathPrefix.Length);
            }

            return path;
        }

        #endregion
    }
}
