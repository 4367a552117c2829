/*
 * Wraps file and directory operations behind one interface that takes plain string paths:
 * existence and attribute checks, enumeration, copying, moving, deleting, and reading and writing
 * text. It returns IFileInfo, IDirectoryInfo and IDriveInfo wrappers in place of System.IO
 * objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.Interfaces
{
    public interface IFileSystem
    {
        bool DirectoryExists(string path);

        bool IsSubstpath(string path);

        bool IsReparsePoint(string path);

        bool FileExists(string path);

        IEnumerable<string> EnumerateFiles(string path, string searchPattern, System.IO.SearchOption searchOption);

        System.IO.FileAttributes GetAttributes(string path);

        void SetAttributes(string path, System.IO.FileAttributes attributes);

        long GetFileSize(string path);

        string GetDirectoryName(string directoryPath);

        string GetParentDirectoryFullName(string directoryPath);

        IEnumerable<string> GetDirectoryFiles(string directorypath);

        /// <summary>
        /// This overload returns an IReadOnlyCollection with a Count, not a plain IEnumerable like
        /// EnumerateFiles.
        /// </summary>
        IReadOnlyCollection<string> GetDirectoryFiles(string path, string searchPattern, System.IO.SearchOption searchOption);

        IEnumerable<string> GetSubDirectories(string directorypath);

        IEnumerable<string> GetDirectories(string path, string searchPattern, System.IO.SearchOption searchOption);

        void CopyFile(string sourceFileName, string destFileName, bool overwrite);

        void CopyFileWithReadLock(string sourceFileName, string destFileName);

        void CreateDirectory(string path);

        /// <summary>
        /// recursive defaults to false when it is omitted.
        /// </summary>
        void DirectoryDelete(string path, bool recursive = false);

        /// <summary>
        /// The filter is a Func that takes a string, a HashSet&lt;string&gt; and an object and
        /// returns a DeleteFilterResult; the caller supplies both callbackData and the
        /// filesNotDeleted set.
        /// </summary>
        void DeleteDirectoryWithReadOnlyFiles(string path, bool recursive, bool contentsOnly,
            Func<string, HashSet<string>, object, Autodesk.Common.IO.Directory.DeleteFilterResult> okToDeleteFilter,
            object callbackData, HashSet<string> filesNotDeleted);

        void FileDelete(string path);

        void FileSafeDelete(string path, bool sendToRecycleBin);

        /// <summary>
        /// FileDelete, FileSafeDelete and FileRecycle are separate operations, and only FileRecycle
        /// returns a bool.
        /// </summary>
        bool FileRecycle(string path);

        void DirectoryMove(string from, string to);

        void FileMove(string from, string to);

        void KernelMoveFile(string from, string to);

        /// <summary>
        /// Returns an indexable, read-only list of IDriveInfo wrappers.
        /// </summary>
        IReadOnlyList<IDriveInfo> GetDrives();

        void FileAppendAllText(string path, string contents);

        void FileAppendAllLines(string path, IEnumerable<string> contents);

        void FileWriteAllText(string path, string contents);

        void FileWriteAllLines(string path, IEnumerable<string> contents);

        System.IO.Stream FileOpenRead(string path);

        IFileInfo CreateFileInfo(string path);

        IDirectoryInfo CreateDirectoryInfo(string path);

        IEnumerable<string> EnumerateFileSystemEntries(string path, string searchPattern, System.IO.SearchOption searchOption);

        /// <summary>
        /// These last two return arrays, while the earlier enumeration methods return sequences or
        /// collections.
        /// </summary>
        string[] DirectoryGetFileSystemEntries(string path);

        string[] DirectoryGetDirectories(string path);
    }
}
