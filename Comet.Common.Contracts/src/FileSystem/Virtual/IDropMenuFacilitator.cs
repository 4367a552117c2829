/*
 * Lists the menu options for paths dropped onto a destination folder and runs one chosen by its
 * Id, returning a bool; a flag says whether the sources move.
 */
using System.Collections.Generic;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IDropMenuFacilitator
    {
        IEnumerable<IMenuOption> GetDropMenus(IEnumerable<FileSystemPath> selection, FolderPath destinationPath);

        bool TryExecuteDropCommand(string menuOptionId, IEnumerable<FileSystemPath> selection, FolderPath destinationPath, bool moveSourceFiles);

    }
}
