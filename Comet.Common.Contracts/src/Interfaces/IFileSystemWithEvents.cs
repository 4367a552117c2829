using System.Collections.Generic;
using Autodesk.Common.IO;
using static Autodesk.Common.IO.Directory;
using JetBrains.Annotations;

namespace Comet.Common.Contracts.Interfaces
{
    public interface IFileSystemWithEvents
    {
        /// <summary>
        /// Deletes a directory
        /// </summary>
        /// <param name="path">Pathname to directory to be deleted</param>
        /// <param name="recursive">If true, removes all underlying directories and files</param>
        void DirectoryDelete(string path, bool recursive = false);

        /// <summary>
        /// Deletes a directory that may contain read-only files.
        /// </summary>
        void DeleteDirectoryWithReadOnlyFiles(
            string path,
            bool recursive,
            bool contentsOnly,
            System.Func<string, HashSet<string>, object, DeleteFilterResult> okToDeleteFilter,
            object callbackData,
            HashSet<string> filesNotDeleted
        );

        /// <summary>
        /// Deletes a file while guaranteeing it will exist in either old or new form.
        /// </summary>
        void FileSafeDelete(string path, bool sendToRecycleBin);

        /// <summary>
        /// Moves a file. (Faster than MoveFileEx on most file systems).
        /// The new file is unable to be read until move is complete
        /// </summary>
        void KernelMoveFile(string from, string to);
    }
}
