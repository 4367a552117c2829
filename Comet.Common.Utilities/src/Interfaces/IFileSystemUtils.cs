/*
 * File system path checks and deletion helpers. Several report their outcome through a return
 * value rather than void, such as a bool, a bool? or an Exception.
 */
namespace Comet.Common.Utilities.Interfaces;

using System;
using System.Collections.Generic;
using System.IO;

using Autodesk.Common.Logging;

public interface IFileSystemUtils
{
    DriveType GetPathDriveType(string path);

    bool IsDirectoryEmpty(string path);

    bool SafeFileDelete(string path, bool sendToRecycleBin, ILogger logger);

    IEnumerable<string> DeleteDirectoryWithReadOnlyFiles(string path, ILogger logger);

    Exception TryCreateDirectory(string path);

    bool PathHasInvalidChars(string path);

    bool HasLongPath(string path);

    bool ExceedsMaxExtendedPathLength(string path);

    /// <summary>
    /// The nullable result leaves a third answer besides true and false; the overload below also
    /// hands back the exception from the check.
    /// </summary>
    bool? DirectoryExists(string path);

    bool? DirectoryExists(string path, out Exception? existenceCheckException);
}
