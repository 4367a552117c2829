using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Common.Exceptions;
using Autodesk.Common.IO;

namespace Comet.Common.Utilities.IO
{
    /// <summary>Utilities for working with paths.</summary>
    public static class PathUtilities
    {
        /// <summary>Gets all of the intermediate folder paths between the two given paths not inclusive of the endpoints</summary>
        /// <param name="startingFolderPath">The starting folder path.</param>
        /// <param name="endingDescendantFolderPath">The ending descendant folder path.</param>
        /// <returns>Returns an enumerable containing all of the intermediate folder paths between the two given paths not inclusive of the endpoints</returns>
        /// <exception cref="ArgumentException"></exception>
        public static IEnumerable<FolderPath> GetIntermediateFolderPaths(FolderPath startingFolderPath,
            FolderPath endingDescendantFolderPath)
        {
            bool FirstIsDescendantOfSecond(FolderPath first, FolderPath second)
            {
                // The prefix must end at a separator, so C:\ab does not count as under C:\a.
                return first.Value.Equals(second.Value, StringComparison.OrdinalIgnoreCase)
                    || first.Value.StartsWith(second.Value.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
            }

            return GetIntermediateFoldersHelper(startingFolderPath, endingDescendantFolderPath,
                FirstIsDescendantOfSecond, PathMethods.GetDirectoryName);
        }

        /// <summary>Gets all of the intermediate folder paths between the two given paths not inclusive of the endpoints</summary>
        /// <param name="startingFolderPath">The starting folder path.</param>
        /// <param name="endingDescendantFolderPath">The ending descendant folder path.</param>
        /// <returns>Returns an enumerable containing all of the intermediate folder paths between the two given paths not inclusive of the endpoints</returns>
        /// <exception cref="ArgumentException"></exception>
        public static IEnumerable<FolderRelativePath> GetIntermediateFolderPaths(FolderRelativePath startingFolderPath,
            FolderRelativePath endingDescendantFolderPath)
        {
            return GetIntermediateFoldersHelper(startingFolderPath, endingDescendantFolderPath,
                (first, second) => first.IsDescendentOf(second), PathMethods.GetDirectoryName);
        }

        private static IEnumerable<T> GetIntermediateFoldersHelper<T>(T startingFolderPath, T endingDescendantFolderPath,
            Func<T, T, bool> isFirstDescendantOfSecondFunc, Func<T, T?> getParentDirectoryFunc) where T : class
        {
            // Throws before any walk so an unrelated path cannot recurse up to the root.
            if (!isFirstDescendantOfSecondFunc(endingDescendantFolderPath, startingFolderPath))
            {
                throw new ArgumentException(
                    $"{nameof(startingFolderPath)}: {startingFolderPath} is unexpectedly not an ancestor of {nameof(endingDescendantFolderPath)}:{endingDescendantFolderPath}");
            }

            // Equal endpoints have no folders between them.
            if (endingDescendantFolderPath.Equals(startingFolderPath))
            {
                return Array.Empty<T>();
            }

            return GetIntermediateFoldersHelperRecursive(startingFolderPath, endingDescendantFolderPath,
                getParentDirectoryFunc);
        }

        /// <summary>
        /// Walks up from the descendant, building the list root first: for A and A\B\C\D it returns
        /// A\B then A\B\C.
        /// </summary>
        private static IEnumerable<T> GetIntermediateFoldersHelperRecursive<T>(T startingFolderPath,
            T endingDescendantFolderPath, Func<T, T?> getParentDirectoryFunc) where T : class
        {
            var parentOfEndingFolderPath = getParentDirectoryFunc(endingDescendantFolderPath);
            // Throws if the walk reaches a root without meeting the start path.
            _ = parentOfEndingFolderPath.GetNonNullOrThrow(nameof(parentOfEndingFolderPath),
                nameof(GetIntermediateFoldersHelperRecursive));

            if (parentOfEndingFolderPath.Equals(startingFolderPath))
            {
                return Array.Empty<T>();
            }

            var parentsResult =
                GetIntermediateFoldersHelperRecursive(startingFolderPath, parentOfEndingFolderPath, getParentDirectoryFunc);

            return new List<T>(parentsResult.Append(parentOfEndingFolderPath));
        }

        /// <summary>Calculate the folder depth between a parent folder and a child location. Returns 0 if they are, in fact, equal, returns negative one (-1) if the child isactually NOT a subfolder of the parent.</summary>
        public static int CalculateSubfolderDepth(this FileSystemPath parentPath, FileSystemPath childPath)
        {
            if (parentPath == null)
            {
                throw new ArgumentNullException(nameof(parentPath));
            }

            if (childPath == null)
            {
                throw new ArgumentNullException(nameof(childPath));
            }

            // Normalize root folder path
            var normalizedRootFolder = NormalizePath(parentPath.Value);

            // Normalize child folder path
            var normalizedChildFolder = NormalizePath(childPath.Value);

            // If they're identical, depth is 0 (not a subfolder, but within the same folder)
            if (string.Equals(normalizedRootFolder, normalizedChildFolder, StringComparison.OrdinalIgnoreCase))
            {
                return 0;
            }

            // Ensure root folder ends with separator for proper prefix matching
            var normalizedRootWithSeparator = EnsureTrailingSeparator(normalizedRootFolder);

            // If child doesn't start with root + separator, it's not a subfolder
            if (!normalizedChildFolder.StartsWith(normalizedRootWithSeparator, StringComparison.OrdinalIgnoreCase))
            {
                // -1 is returned for a path that is not below the parent.
                return -1;
            }

            // Get relative path by removing root prefix
            var relativePath = normalizedChildFolder.Substring(normalizedRootWithSeparator.Length);

            // Count separators in relative path
            var separatorCount = relativePath.Count(c => c == Path.DirectorySeparatorChar);
            var initialSeparatorChar = Path.DirectorySeparatorChar;
            if (relativePath.EndsWith(initialSeparatorChar.ToString(),
                    StringComparison.OrdinalIgnoreCase))
            {
                // Subtract one if it ends with a separator character
                separatorCount--;
            }

            // Subfolder at immediate level has 1 separator = depth 1
            return separatorCount + 1;
        }

        /// <summary>Normalize a path by resolving relative segments and converting separators</summary>
        public static string NormalizePath(string? path)
        {
            // Null and empty come back unchanged, so the return can be null despite the signature.
            if (string.IsNullOrEmpty(path))
            {
                return path!;
            }

            try
            {
                // Use Path.GetFullPath to resolve relative segments like ./ and ../
                // Then ensure consistent separator direction
                var fullPath = Path.GetFullPath(path);
                // Relative paths resolve against the current directory, so results depend on it.
                return fullPath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            }
            catch
            {
                // If path normalization fails, fall back to just separator conversion
                return path.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            }
        }

        /// <summary>Ensure a path ends with a directory separator</summary>
        public static string EnsureTrailingSeparator(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }

            var initialSeparatorChar = Path.DirectorySeparatorChar;
            return path.EndsWith(initialSeparatorChar.ToString(),
                StringComparison.OrdinalIgnoreCase)
                ? path
                : path + Path.DirectorySeparatorChar;
        }

        /// <summary>Determines if the candidate path is a descendent of the parent path</summary>
        /// <param name="candidateRelativePath">The candidate relative path.</param>
        /// <param name="parentRelativePath">The parent relative path.</param>
        /// <returns>true if the candidate is a descendent of the parent, false otherwise</returns>
        public static bool IsDescendentOfRelativePath(RelativePath candidateRelativePath, RelativePath parentRelativePath)
        {
            // Both relative paths are rooted on the same fixed drive only so the absolute-path
            // descendant check applies; the drive itself is never touched.
            var candidatePath = Path.Combine(@"C:\", (string)candidateRelativePath);
            var parentPath = Path.Combine(@"C:\", (string)parentRelativePath);
            return Autodesk.Common.IO.Directory.IsDescendentOf(candidatePath, parentPath);
        }
    }
}
