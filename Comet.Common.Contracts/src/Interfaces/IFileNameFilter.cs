/*
 * Reports whether a file, named by its relative path, is filtered.
 */
using Autodesk.Common.IO;
using JetBrains.Annotations;

namespace Comet.Common.Contracts.Interfaces
{
    public interface IFileNameFilter
    {
        [MustUseReturnValue]
        bool IsFileFiltered(FileRelativePath filePath);
    }
}
