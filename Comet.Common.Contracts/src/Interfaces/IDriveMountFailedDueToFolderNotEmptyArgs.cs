/*
 * Mount failure details that name the folder that was not empty.
 */
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.Interfaces
{
    public interface IDriveMountFailedDueToFolderNotEmptyArgs : IDriveMountFailedEventArgs
    {
        FolderPath FolderPath { get; }
    }
}
