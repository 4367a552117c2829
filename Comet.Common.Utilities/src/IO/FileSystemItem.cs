/*
 * Two immutable wrappers that tag a path as a file or a folder. Each compares equal only to an
 * instance of its own class with an equal path, so a file item and a folder item with the same
 * path are not equal. Their hash codes still match, which equality allows.
 */
using System;
using Autodesk.Common.IO;

namespace Comet.Common.Utilities.IO
{
    internal sealed class FileItem : IFileSystemItem
    {
        /// <summary>
        /// A null path throws at once, so Equals and GetHashCode can rely on Path being set.
        /// </summary>
        public FileItem(IFilePath path)
        {
            Path = path ?? throw new ArgumentNullException(nameof(path));
        }

        public IFileSystemPath Path { get; }
        public bool IsFile => true;

        public override bool Equals(object obj)
        {
            return obj is FileItem item && Path.Equals(item.Path);
        }

        public override int GetHashCode()
        {
            return Path.GetHashCode();
        }
    }

    internal sealed class FolderItem : IFileSystemItem
    {
        public FolderItem(IFolderPath path)
        {
            Path = path ?? throw new ArgumentNullException(nameof(path));
        }

        public IFileSystemPath Path { get; }
        public bool IsFile => false;

        public override bool Equals(object obj)
        {
            return obj is FolderItem item && Path.Equals(item.Path);
        }

        public override int GetHashCode()
        {
            return Path.GetHashCode();
        }
    }
}
