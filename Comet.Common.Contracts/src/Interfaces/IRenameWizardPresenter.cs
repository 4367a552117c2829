/*
 * Builds and shows a rename dialog from a folder naming standard, a parent folder id and the files
 * to rename, and can close it again.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Comet.Common.Contracts.FileSystem.Common;
using Comet.Common.Contracts.FileSystem.Remote;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.Interfaces
{
    public interface IRenameWizardPresenter
    {
        Task CreateAndShowRenameDialogAsync(IFolderNamingStandard namingStandard, IFileSystemId parentFolderId, IEnumerable<FileSystemPath> filesToRename);

        void Close();
    }
}
