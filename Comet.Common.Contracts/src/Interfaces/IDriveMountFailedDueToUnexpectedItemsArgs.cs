/*
 * Mount failure details that list the unexpected paths found.
 */
using Autodesk.Common.IO;
using System.Collections.Generic;

namespace Comet.Common.Contracts.Interfaces
{
    public interface IDriveMountFailedDueToUnexpectedItemsArgs : IDriveMountFailedEventArgs
    {
        IEnumerable<FileSystemPath> UnexpectedPaths { get; }
    }
}
