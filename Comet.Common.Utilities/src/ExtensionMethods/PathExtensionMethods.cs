/*
 * Turns raw strings into the path value types (files, folders, general file-system paths, names
 * and relative paths) by calling each type's constructor. Each plural form hands its sequence to
 * the shared ToPaths helper together with the matching single-string converter, so single and bulk
 * conversion behave the same way.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Common.IO;
using Comet.Common.Contracts.FileSystem.Common;

namespace Comet.Common.Utilities.ExtensionMethods
{
    public static class PathExtensionMethods
    {
        public static IReadOnlyCollection<FilePath> ToFilePaths(this IEnumerable<string> s)
        {
            return ToPaths(s, ToFilePath);
        }

        public static FilePath ToFilePath(this string s)
        {
            return new FilePath(s);
        }

        public static IReadOnlyCollection<FolderPath> ToFolderPaths(this IEnumerable<string> s)
        {
            return ToPaths(s, ToFolderPath);
        }

        public static FolderPath ToFolderPath(this string s)
        {
            return new FolderPath(s);
        }

        public static IReadOnlyCollection<FileSystemPath> ToFileSystemPaths(this IEnumerable<string> s)
        {
            return ToPaths(s, ToFileSystemPath);
        }

        public static FileSystemPath ToFileSystemPath(this string s)
        {
            return new FileSystemPath(s);
        }

        public static FileSystemName ToFileSystemName(this string s)
        {
            return new FileSystemName(s);
        }

        public static IReadOnlyCollection<RelativePath> ToRelativePaths(this IEnumerable<string> s)
        {
            return ToPaths(s, ToRelativePath);
        }

        public static RelativePath ToRelativePath(this string s)
        {
            return new RelativePath(s);
        }

        public static IReadOnlyCollection<FolderRelativePath> ToFolderRelativePaths(this IEnumerable<string> s)
        {
            return ToPaths(s, ToFolderRelativePath);
        }

        public static FolderRelativePath ToFolderRelativePath(this string s)
        {
            return new FolderRelativePath(s);
        }

        /// <summary>
        /// Select followed by ToList converts eagerly: every constructor runs here, once, and any
        /// exception it throws surfaces at this call rather than on later enumeration. The result
        /// keeps the input's order, count and duplicates. A null sequence makes Select throw.
        /// </summary>
        private static IReadOnlyCollection<TPath> ToPaths<TPath>(IEnumerable<string> s, System.Func<string, TPath> pathCreator)
        {
            return s.Select(pathCreator).ToList();
        }
    }
}
