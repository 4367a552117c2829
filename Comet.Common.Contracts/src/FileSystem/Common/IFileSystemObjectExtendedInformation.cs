/*
 * Extends basic file system object information with lock details, a folder naming standard, and
 * properties keyed by string.
 */
using System.Collections.Generic;

namespace Comet.Common.Contracts.FileSystem.Common
{
    public interface IFileSystemObjectExtendedInformation : IFileSystemObjectInformation
    {
        IFileLockInformation FileLockInformation { get; }

        IFolderNamingStandard NamingStandard { get; }

        IReadOnlyDictionary<string, IFileSystemPropertyValue> Properties { get; }
    }
}
