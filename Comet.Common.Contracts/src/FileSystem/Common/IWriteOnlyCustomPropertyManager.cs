using System.Collections.Generic;
using System.Threading.Tasks;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.FileSystem.Common
{
    public interface IWriteOnlyCustomPropertyManager
    {

        /// <summary>
        /// Writes the lock state of one path as a custom property; nothing is read back through
        /// this interface.
        /// </summary>
        Task SetLockStatusPropertyAsync(FileSystemPath path, IFileLockInformation lockInformation);

        /// <summary>
        /// Writes the compliance state of one path as a custom property.
        /// </summary>
        Task SetComplianceStatusPropertyAsync(FileSystemPath path, IFileComplianceInformation complianceInformation);

        /// <summary>
        /// Update all of the ICometContentState values for folders.
        /// An empty collection of ItemAttribute equals an InSync and Hydrated folder state.
        /// </summary>
        Task UpdateFolderLocalStateAsync(FileSystemPath path, IEnumerable<IItemAttribute> folderAttributes);

        /// <summary>
        /// Update all of the ICometContentState values for files.
        /// An empty collection of ItemAttribute equals an InSync and Hydrated file state.
        /// </summary>
        Task UpdateFileLocalStateAsync(FileSystemPath path, IEnumerable<IItemAttribute> fileAttributes);
    }
}
