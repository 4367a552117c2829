/*
 * Finds the Inventor project file for a source file; returns null when none is found.
 */
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.Interfaces;

public interface IInventorProjectLocator
{
    FilePath? LocateInventorProjectFile(FilePath sourceFile, nint parentWindowHandle);
}
