/*
 * Resolves one Inventor project file for several source files, returning a success flag alongside
 * a nullable path.
 */
using System.Collections.Generic;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.Interfaces;

public interface IInventorProjectResolver
{
    (bool IsSuccess, FilePath? ProjectFilePath) GetInventorProjectFile(IEnumerable<FilePath> sourceFiles, nint parentWindowHandle);
}
