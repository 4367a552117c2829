/*
 * Applies changes made on the remote side to the local disk, for files and folders that are
 * created, updated, reverted, deleted, moved or have changed attributes. Most handlers report
 * their outcome as an IApplyToDiskResult, while the attribute handlers return only a Task.
 * Subscription roots are registered and unregistered by folder path.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Comet.Common.Contracts.FileSystem.Common;
using Comet.Common.Contracts.FileSystem.Remote;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IRemoteFileSystemChangeNotifier
    {
        void RegisterSubscription(FolderPath subscriptionRootPath);

        void UnregisterSubscription(FolderPath subscriptionRootPath);

        Task<IApplyToDiskResult> OnFileCreatedAsync(FolderPath parentPath, IRemoteFile fileDetails);

        /// <summary>
        /// Creates items in batches under one parent; each input item maps to its own result in the
        /// returned dictionary.
        /// </summary>
        Task<Dictionary<IRemoteFileSystemItem, IApplyToDiskResult>> OnItemsCreatedAsync(FolderPath parentPath, IEnumerable<IRemoteFileSystemItem> itemsDetails);

        /// <summary>
        /// Synchronous, unlike the create, delete and move handlers; fileContentChanged flags
        /// whether the file content itself changed.
        /// </summary>
        IApplyToDiskResult OnFileUpdated(FilePath filePath, IRemoteFile fileDetails, bool fileContentChanged);

        IApplyToDiskResult OnFileReverted(FilePath filePath, IRemoteFile fileDetails, bool fileContentChanged);

        Task<IApplyToDiskResult> OnFileDeletedAsync(FilePath filePath, bool sendToRecycleBin, IRemoteFile fileDetails);

        Task<IApplyToDiskResult> OnFileMovedAsync(FilePath filePath, FilePath originalFilePath, IRemoteFile fileDetails);

        Task OnFileAttributesChangedAsync(FilePath filePath, IEnumerable<IItemAttribute> previousAttributes, IEnumerable<IItemAttribute> changedAttributes);

        Task OnFolderAttributesChangedAsync(FilePath filePath, IEnumerable<IItemAttribute> folderAttributes);

        Task<IApplyToDiskResult> OnFolderCreatedAsync(FolderPath folderPath, IRemoteFolder folderDetails);

        /// <summary>
        /// By default the delete is not recursive and failures are not thrown.
        /// </summary>
        Task<IApplyToDiskResult> OnFolderDeletedAsync(FolderPath folderPath, bool recursive = false, bool throwOnFailure = false);

        /// <summary>
        /// Expects the caller to have ordered the folder paths already.
        /// </summary>
        Task OnFolderDeleteParentHierarchyIfEmptyAsync(IEnumerable<FolderPath> orderedFolderPaths);

        /// <summary>
        /// Takes the concrete RemoteFolder type, while OnFolderCreatedAsync takes IRemoteFolder.
        /// </summary>
        Task<IApplyToDiskResult> OnFolderMovedAsync(FolderPath folderPath, FolderPath originalFolderPath, RemoteFolder folderDetails);
    }
}
