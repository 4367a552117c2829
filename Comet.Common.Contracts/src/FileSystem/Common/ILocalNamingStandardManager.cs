using System.Threading.Tasks;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.FileSystem.Common
{
    /// <summary>
    /// Manages naming standard conformity information for local files and folders.
    /// </summary>
    public interface ILocalNamingStandardManager
    {
        /// <summary>
        /// Associates the given naming standard conformity info with the given folder.
        /// </summary>
        /// <param name="parentFolder">Folder containing the target.</param>
        /// <param name="targetFolder">Folder that needs to be annotated with naming standard information.</param>
        /// <param name="namingStandard">Naming standard info to associate with the target.</param>
        Task SetNamingStandardStatusOnFolderAsync(string parentFolder, string targetFolder, IFolderNamingStandard namingStandard);

        /// <summary>
        /// Associates the given naming standard conformity info with the given file.
        /// </summary>
        /// <param name="filePath">File that needs to be annotated with naming standard information.</param>
        /// <param name="fileComplianceInformation">Naming standard info to associate with the file.</param>
        Task SetComplianceStatusOnFileAsync(FilePath filePath, IFileComplianceInformation fileComplianceInformation);
    }
}
