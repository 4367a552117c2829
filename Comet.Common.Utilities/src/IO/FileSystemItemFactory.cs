/*
 * Builds file and folder items. When the caller already knows the kind, the item is built without
 * touching the disk. Otherwise CreateItem asks the injected file system what exists at the path.
 */
using Autodesk.Common.IO;
using Comet.Common.Contracts.Interfaces;
using Comet.Common.Utilities.ExtensionMethods;
using System;
using System.IO;
using IFileSystem = Comet.Common.Contracts.Interfaces.IFileSystem;

namespace Comet.Common.Utilities.IO
{
    public sealed class FileSystemItemFactory : IFileSystemItemFactory
    {
        private readonly IFileSystem fileSystem;
        
        public FileSystemItemFactory(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
        }

        /// <summary>
        /// This path and CreateFolderItem do no existence check, so items can describe paths that
        /// are not on disk.
        /// </summary>
        public IFileSystemItem CreateFileItem(IFilePath path)
        {
            return new FileItem(path);
        }

        public IFileSystemItem CreateFolderItem(IFolderPath path)
        {
            return new FolderItem(path);
        }

        /// <summary>
        /// The directory test runs first, so a path that exists as a directory always becomes a
        /// folder item. A path that exists as neither throws FileNotFoundException instead of
        /// returning null.
        /// </summary>
        public IFileSystemItem CreateItem(IFileSystemPath fileSystemPath)
        {
            string path = fileSystemPath.Value;
            if (fileSystem.DirectoryExists(path))
            {
                return CreateFolderItem(path.ToFolderPath());
            }
            else if (fileSystem.FileExists(path))
            {
                return CreateFileItem(path.ToFilePath());
            }
            else
            {
                throw new FileNotFoundException($"The file or folder '{path}' does not exist.");
            }
        }
    }
}
