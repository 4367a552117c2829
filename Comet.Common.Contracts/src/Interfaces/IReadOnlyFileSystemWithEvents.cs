/*
 * Exposes events raised when a file system operation on a path starts or fails.
 */
using System;

namespace Comet.Common.Contracts.Interfaces
{
    public interface IReadOnlyFileSystemWithEvents
    {
        event EventHandler<FileSystemPathEventArgs> FileSystemOperationInitiated;

        event EventHandler<FileSystemPathEventArgs> FileSystemOperationFailed;
    }
}
