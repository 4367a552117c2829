/*
 * Wraps directory and file system services to answer path questions: drive type, emptiness, length
 * limits, invalid characters and existence. It also deletes files and directories, and creates
 * directories. Some operations report failures as returned values instead of exceptions. Both
 * injected services are required and checked at construction.
 */
using Autodesk.Common.IO;
using Autodesk.Common.Logging;
using Autodesk.Extensions;
using Comet.Common.Utilities.ExtensionMethods;
using Comet.Common.Utilities.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using UnauthorizedAccessException = System.UnauthorizedAccessException;
using IFileSystem = Comet.Common.Contracts.Interfaces.IFileSystem;

namespace Comet.Common.Utilities.IO
{
    public sealed class FileSystemUtils : IFileSystemUtils
    {
        /// <summary>
        /// Largest path length, in characters, that the extended-length path form allows on
        /// Windows.
        /// </summary>
        private const int MaxExtendedPathLength = 32767;

        private readonly IDirectory _directory;
        private readonly IFileSystem _fileSystem;

        public FileSystemUtils(IDirectory directory, IFileSystem fileSystem)
        {
            Check.IsNotNull(directory, nameof(directory));
            Check.IsNotNull(fileSystem, nameof(fileSystem));
            _directory = directory;
            _fileSystem = fileSystem;
        }

        public DriveType GetPathDriveType(string path)
        {
            return _directory.GetPathDriveType(path);
        }

        public bool IsDirectoryEmpty(string path)
        {
            return _directory.IsDirectoryEmpty(path);
        }

        /// <summary>
        /// Picks the overload by whether a logger was supplied, so a null logger is never passed
        /// on.
        /// </summary>
        public bool SafeFileDelete(string path, bool sendToRecycleBin, ILogger logger)
        {
            return logger == null ? Autodesk.Common.IO.File.SafeDelete(path, sendToRecycleBin) : Autodesk.Common.IO.File.SafeDelete(path, sendToRecycleBin, logger);
        }

        /// <summary>
        /// Passes an empty set to the directory service, which fills it, and returns it. The
        /// hard-coded flags and nulls are fixed choices for that call.
        /// </summary>
        public IEnumerable<string> DeleteDirectoryWithReadOnlyFiles(string path, ILogger logger)
        {
            HashSet<string> paths = new HashSet<string>();
            _directory.DeleteDirectoryWithReadOnlyFiles(path, true, false, null, null, paths, logger);
            return paths;
        }

        /// <summary>
        /// Returns null on success, or the caught exception for the listed I/O, access and argument
        /// failures. Any other exception type still propagates to the caller.
        /// </summary>
        public Exception TryCreateDirectory(string path)
        {
            try
            {
                _fileSystem.CreateDirectory(path);
                return null;
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException
                                       || ex is PathTooLongException
                                       || ex is DirectoryNotFoundException
                                       || ex is IOException
                                       || ex is ArgumentException)
            {
                return ex;
            }
        }
        public bool PathHasInvalidChars(string path)
        {
            Check.IsNotNull(path, nameof(path));
            return path.IndexOfAny(Path.GetInvalidPathChars()) >= 0;
        }

        /// <summary>
        /// Compares with the classic 260-character path limit. A path of exactly 260 characters
        /// counts as long.
        /// </summary>
        public bool HasLongPath(string path)
        {
            return path.Length >= 260;
        }
        /// <summary>
        /// Measures the path after GetExtendedPath converts it, so the length includes whatever
        /// that form adds, and compares it with 32767.
        /// </summary>
        public bool ExceedsMaxExtendedPathLength(string path)
        {
            var extendedPath = path.GetExtendedPath();
            return extendedPath.Length > MaxExtendedPathLength;
        }

        public bool? DirectoryExists(string path)
        {
            return DirectoryExists(path, out _);
        }

        /// <summary>
        /// Three outcomes. true means a directory exists. false means nothing exists at the path,
        /// or it is a file. null means the check itself failed, and the reason is returned through
        /// existenceCheckException. Exception types not listed here still propagate.
        /// </summary>
        public bool? DirectoryExists(string path, out Exception existenceCheckException)
        {
            existenceCheckException = null;
            try
            {
                var attributes = _fileSystem.GetAttributes(path);
                return attributes.HasFlag(FileAttributes.Directory);
            }
            catch (Exception ex) when (ex is DirectoryNotFoundException || ex is FileNotFoundException)
            {
                return false;
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException
                                   || ex is IOException
                                   || ex is NotSupportedException)
            {
                existenceCheckException = ex;
                return null;
            }
        }
    }
}
