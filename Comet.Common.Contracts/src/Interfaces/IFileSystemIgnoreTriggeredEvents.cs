/*
 * Repeats six of IFileSystem's mutating methods with identical signatures, so a caller can switch
 * between the two interfaces without changing its arguments.
 */
namespace Comet.Common.Contracts.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public interface IFileSystemIgnoreTriggeredEvents
    {
        void DirectoryDelete(string path, bool recursive = false);

        /// <summary>
        /// The delete filter has the same shape as the one in IFileSystem, so one callback fits
        /// both interfaces.
        /// </summary>
        void DeleteDirectoryWithReadOnlyFiles(string path, bool recursive, bool contentsOnly,
            Func<string, HashSet<string>, object, Autodesk.Common.IO.Directory.DeleteFilterResult> okToDeleteFilter,
            object callbackData, HashSet<string> filesNotDeleted);

        void FileSafeDelete(string path, bool sendToRecycleBin);

        void KernelMoveFile(string from, string to);

        void SetAttributes(string path, FileAttributes attributes);

        void FileWriteAllLines(string path, IEnumerable<string> contents);
    }
}
