/*
 * Describes one file system object: its kind, ID, name, creation and modification times, size,
 * relative path, and which of delete, move, rename and create are allowed.
 */
using Autodesk.Common.IO;
using System;
using Comet.Common.Contracts.FileSystem.Remote;

namespace Comet.Common.Contracts.FileSystem.Common
{
    public interface IFileSystemObjectInformation
    {
        enum Type
        {
            File,
            Folder,
            OrganizationalFolder
        }

        Type ObjectType { get; }

        /// <summary>
        /// IsFile and IsFolder are exposed separately from ObjectType, and the interface does not
        /// force them to agree with it.
        /// </summary>
        bool IsFile { get; }
        bool IsFolder { get; }

        FileSystemId FileId { get; }

        FileSystemName Name { get; }

        DateTimeOffset CreatedAt { get; }
        DateTimeOffset ModifiedAt { get; }

        long Size { get; }

        RelativePath RelativePath { get; }

        bool CanDelete { get; }
        bool CanMove { get; }
        bool CanRename { get; }
        bool CanCreate { get; }
    }
}
