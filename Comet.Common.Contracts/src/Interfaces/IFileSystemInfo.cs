/*
 * Members shared by file entries: the name, the full name, the UTC write and creation times, and
 * whether the entry exists.
 */
using System;

namespace Comet.Common.Contracts.Interfaces
{
    public interface IFileSystemInfo
    {
        string Name { get; }

        string FullName { get; }

        DateTime LastWriteTimeUtc { get; }

        DateTime CreationTimeUtc { get; }

        bool Exists { get; }
    }
}
