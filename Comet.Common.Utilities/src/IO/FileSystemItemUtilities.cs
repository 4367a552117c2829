/*
 * Extension helpers over file system items and the item factory. The two creation helpers build
 * every item at once, before returning.
 */
using Autodesk.Common.IO;
using System.Collections.Generic;
using System.Linq;

namespace Comet.Common.Utilities.IO
{
    public static class FileSystemItemUtilities
    {
        public static bool IsFolder(this IFileSystemItem fileSystemItem)
        {
            return !fileSystemItem.IsFile;
        }

        public static IEnumerable<IFileSystemPath> AsFileSystemPaths(this IEnumerable<IFileSystemItem> fileSystemItems)
        {
            return fileSystemItems.Select(f => f.Path);
        }

        /// <summary>
        /// The list is filled at once rather than left as a deferred query, so every factory call,
        /// and any exception, happens here. Enumerating the result never re-runs the factory.
        /// </summary>
        public static IEnumerable<IFileSystemItem> CreateFileItems(this IFileSystemItemFactory fileSystemItemFactory,
            IEnumerable<IFilePath> filePaths)
        {
            List<IFileSystemItem> items = new List<IFileSystemItem>();
            items.AddRange(filePaths.Select(fileSystemItemFactory.CreateFileItem));
            return new ExtendedEnumerable<IFileSystemItem>(items);
        }

        /// <summary>
        /// Because CreateItem checks the disk, the first path that is neither a file nor a folder
        /// throws FileNotFoundException here, and no partial result is returned.
        /// </summary>
        public static IEnumerable<IFileSystemItem> CreateItems(this IFileSystemItemFactory fileSystemItemFactory,
            IEnumerable<IFileSystemPath> fileSystemPaths)
        {
            List<IFileSystemItem> items = new List<IFileSystemItem>();
            items.AddRange(fileSystemPaths.Select(fileSystemItemFactory.CreateItem));
            return new ExtendedEnumerable<IFileSystemItem>(items);
        }
    }
}
