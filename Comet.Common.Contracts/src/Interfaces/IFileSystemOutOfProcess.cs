/*
 * Offers directory and file operations on typed paths. Each one comes as a synchronous method
 * paired with an Async variant that takes the same arguments and returns a Task. Typed paths keep
 * folder, file and name arguments apart at compile time.
 */
using System.Threading.Tasks;
using Autodesk.Common.IO;
using Comet.Common.Contracts.FileSystem.Common;

namespace Comet.Common.Contracts.Interfaces
{
    public interface IFileSystemOutOfProcess
    {
        void DeleteDirectory(FolderPath path);

        Task DeleteDirectoryAsync(FolderPath path);

        void DeleteFile(FilePath path);

        Task DeleteFileAsync(FilePath path);

        void CreateDirectory(FolderPath path);

        Task CreateDirectoryAsync(FolderPath path);

        /// <summary>
        /// The destination is only a FileSystemName, not a full path; MoveFileOrDirectory takes a
        /// full destination path.
        /// </summary>
        void RenameFileOrDirectory(FileSystemPath sourcePath, FileSystemName destinationName);

        Task RenameFileOrDirectoryAsync(FileSystemPath sourcePath, FileSystemName destinationName);

        void MoveFileOrDirectory(FileSystemPath sourcePath, FileSystemPath destinationPath);

        Task MoveFileOrDirectoryAsync(FileSystemPath sourcePath, FileSystemPath destinationPath);

        void CopyDirectory(FolderPath sourcePath, FolderPath destinationPath);

        Task CopyDirectoryAsync(FolderPath sourcePath, FolderPath destinationPath);

        void AppendTextToFile(FilePath path, string text);

        Task AppendTextToFileAsync(FilePath path, string text);

        /// <summary>
        /// CopyFileToFolder names only the destination folder, while CopyFile below names the full
        /// destination file path.
        /// </summary>
        void CopyFileToFolder(FilePath sourceFilePath, FolderPath destinationFolderPath);

        Task CopyFileToFolderAsync(FilePath sourceFilePath, FolderPath destinationFolderPath);

        void CopyFile(FilePath sourceFilePath, FilePath destinationFilePath);

        Task CopyFileAsync(FilePath sourceFilePath, FilePath destinationFilePath);
    }
}
