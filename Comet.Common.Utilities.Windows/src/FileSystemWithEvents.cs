/*
 * Wraps another file system so that each mutating call first raises FileSystemOperationInitiated
 * for every path it will touch, then forwards to the wrapped instance. If that call throws,
 * FileSystemOperationFailed is raised for the same paths and kinds, in the same order, and the
 * original exception is rethrown. Nothing is raised on success. Handlers run synchronously inside
 * the try block, so a throwing Initiated handler also triggers the Failed events and its own
 * exception propagates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using static Autodesk.Common.IO.Directory;
using Autodesk.Extensions;
using Comet.Common.Contracts.FileSystem.Virtual;
using Comet.Common.Contracts.Interfaces;

// ReSharper disable once CheckNamespace
namespace Comet.Common.Utilities
{
    public sealed class FileSystemWithEvents : IFileSystemWithEvents, IReadOnlyFileSystemWithEvents
    {
        /// <summary>
        /// Check.IsNotNull runs before the field is set; the wrapped file system is the only state
        /// held.
        /// </summary>
        public FileSystemWithEvents(IFileSystem fileSystem)
        {
            Check.IsNotNull(fileSystem, nameof(fileSystem));

            _fileSystem = fileSystem;
        }

        public event EventHandler<FileSystemPathEventArgs> FileSystemOperationInitiated;
        public event EventHandler<FileSystemPathEventArgs> FileSystemOperationFailed;

        #region IFileSystem Members

        public void DirectoryDelete(string path, [SuppressMessage("ReSharper", "RedundantNameQualifier")] bool recursive = false)
        {
            try
            {
                // Only the top path is reported, as a single Delete, whether or not recursive is
                // set.
                FileSystemOperationInitiated?.Invoke(this, new FileSystemPathEventArgs(path, WorkspaceActivityEventType.Delete));

                _fileSystem.DirectoryDelete(path, recursive);
            }
            catch
            {
                FileSystemOperationFailed?.Invoke(this, new FileSystemPathEventArgs(path, WorkspaceActivityEventType.Delete));

                // A bare throw keeps the original exception and stack trace for the caller.
                throw;
            }
        }

        public void DeleteDirectoryWithReadOnlyFiles(string path, bool recursive, bool contentsOnly, Func<string, HashSet<string>, object, DeleteFilterResult> okToDeleteFilter, object callbackData, HashSet<string> filesNotDeleted)
        {
            try
            {
                // One Delete for the root path is reported even when contentsOnly keeps the
                // directory or the filter leaves files in filesNotDeleted.
                FileSystemOperationInitiated?.Invoke(this, new FileSystemPathEventArgs(path, WorkspaceActivityEventType.Delete));

                _fileSystem.DeleteDirectoryWithReadOnlyFiles(path, recursive, contentsOnly, okToDeleteFilter, callbackData, filesNotDeleted);
            }
            catch
            {
                FileSystemOperationFailed?.Invoke(this, new FileSystemPathEventArgs(path, WorkspaceActivityEventType.Delete));

                throw;
            }
        }

        public void FileSafeDelete(string path, bool sendToRecycleBin)
        {
            // Computed outside the try, so if it throws, no event is raised. It can be null, for
            // example for a root path, and that null is passed into the event args unchanged.
            string directory = Path.GetDirectoryName(path);

            try
            {
                // Removing a file also changes its parent, so two events are raised: Delete for
                // the file, then Update for its directory.
                FileSystemOperationInitiated?.Invoke(this, new FileSystemPathEventArgs(path, WorkspaceActivityEventType.Delete));
                FileSystemOperationInitiated?.Invoke(this, new FileSystemPathEventArgs(directory, WorkspaceActivityEventType.Update));

                _fileSystem.FileSafeDelete(path, sendToRecycleBin);
            }
            catch
            {
                FileSystemOperationFailed?.Invoke(this, new FileSystemPathEventArgs(path, WorkspaceActivityEventType.Delete));
                FileSystemOperationFailed?.Invoke(this, new FileSystemPathEventArgs(directory, WorkspaceActivityEventType.Update));

                throw;
            }
        }

        public void KernelMoveFile(string from, string to)
        {
            // Both parents are computed before any event so the same values are used in the
            // initiated and failed lists.
            string fromDirectory = Path.GetDirectoryName(from);
            string toDirectory = Path.GetDirectoryName(to);

            try
            {
                // Five events in a fixed order. Moving C:\a\x.txt to C:\b\y.txt gives Delete
                // C:\a\x.txt, Create C:\b\y.txt, Update C:\a, Update C:\b, Update C:\b\y.txt. A
                // move within one directory raises that directory's Update twice, with no
                // deduplication.
                FileSystemOperationInitiated?.Invoke(this, new FileSystemPathEventArgs(from, WorkspaceActivityEventType.Delete));
                FileSystemOperationInitiated?.Invoke(this, new FileSystemPathEventArgs(to, WorkspaceActivityEventType.Create));
                FileSystemOperationInitiated?.Invoke(this, new FileSystemPathEventArgs(fromDirectory, WorkspaceActivityEventType.Update));
                FileSystemOperationInitiated?.Invoke(this, new FileSystemPathEventArgs(toDirectory, WorkspaceActivityEventType.Update));
                FileSystemOperationInitiated?.Invoke(this, new FileSystemPathEventArgs(to, WorkspaceActivityEventType.Update));

                _fileSystem.KernelMoveFile(from, to);
            }
            catch
            {
                // This mirrors the initiated list entry for entry, so a listener can pair each
                // failure with its start.
                FileSystemOperationFailed?.Invoke(this, new FileSystemPathEventArgs(from, WorkspaceActivityEventType.Delete));
                FileSystemOperationFailed?.Invoke(this, new FileSystemPathEventArgs(to, WorkspaceActivityEventType.Create));
                FileSystemOperationFailed?.Invoke(this, new FileSystemPathEventArgs(fromDirectory, WorkspaceActivityEventType.Update));
                FileSystemOperationFailed?.Invoke(this, new FileSystemPathEventArgs(toDirectory, WorkspaceActivityEventType.Update));
                FileSystemOperationFailed?.Invoke(this, new FileSystemPathEventArgs(to, WorkspaceActivityEventType.Update));

                throw;
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Every operation is delegated to this instance; this class only adds the events around
        /// it.
        /// </summary>
        private readonly IFileSystem _fileSystem;

        #endregion
    }
}
