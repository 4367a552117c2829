/*
 * Defines the contract for one remote file system connected to a data source. The first region
 * gives its identity and capabilities, and the second its operations. Most operations are async,
 * take an ExecutionContext and a CancellationToken, and address items by FileSystemId. File
 * creation and update send content from a local path together with two sets of file references.
 * Sync works by registering an IRemoteFileSystemSubscriber for a folder hierarchy and sync token,
 * and the subscription is cancelled later by folder id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.Common.IO;
using Comet.Common.Contracts.Currency;
using Comet.Common.Contracts.FileSystem.Common;
using Comet.Common.Contracts.FileSystem.Remote.Responses;
using ExecutionContext = Comet.Common.Contracts.FileSystem.Common.ExecutionContext;

namespace Comet.Common.Contracts.FileSystem.Remote
{
    /// <summary>
    /// Interface to interact with a remote file system.
    /// </summary>
    public interface IRemoteFileSystem
    {
        #region File system capabilites

        /// <summary>
        /// The capability members are get-only, so callers can read them through this contract but
        /// never set them.
        /// </summary>
        bool IsEnabled { get; }

        string RemoteFileSystemType { get; }

        /// <summary>
        /// The data source this remote file system connects to.
        /// </summary>
        Guid DataSourceId { get; }

        string DisplayName { get; }

        string ShortDisplayName { get; }

        FileSystemName FolderName { get; }

        /// <summary>
        /// RootFolderId is a concrete FileSystemId, while several operations accept the wider
        /// IFileSystemId for parent and target folders.
        /// </summary>
        FileSystemId RootFolderId { get; }

        FilePath IconPath { get; }

        bool IsHubSupportViewOnline { get; }

        bool SupportsISONamingStandard { get; }

        bool SupportsOnDemandFileViewableProcessing { get;  }

        bool CanUploadToSubscriptionRoot { get;  }

        #endregion

        #region File system functionality

        /// <summary>
        /// The result is bool? rather than bool, so callers must handle null as a third outcome,
        /// separate from false.
        /// </summary>
        Task<bool?> IsEntitledAsync(ExecutionContext executionContext, CancellationToken ct);

        Task<GetChildrenResponse> GetChildrenAsync(ExecutionContext executionContext, FileSystemId parentFolderId, CancellationToken ct);

        /// <summary>
        /// New content comes from a local FilePath, while DownloadAsync writes into a Stream the
        /// caller supplies. Direct references and circular-reference parents are passed as separate
        /// sequences.
        /// </summary>
        Task<SingleFileResponse> UpdateFileAsync(ExecutionContext executionContext, FileSystemId fileId, IEnumerable<IFileSystemReference> referencedFileIds, IEnumerable<IFileSystemReference> circularReferenceParentFileIds, FilePath tempFilePath, CancellationToken ct);

        Task DownloadAsync(ExecutionContext executionContext, FileSystemId fileId, Stream output, CancellationToken ct);

        /// <summary>
        /// A single call both renames the file and moves it, since newName is passed together with
        /// the target folder.
        /// </summary>
        Task<SingleFileResponse> MoveFileToAsync(ExecutionContext executionContext, FileSystemId fileId, FileSystemName newName, IFileSystemId targetFolderId, CancellationToken ct);

        /// <summary>
        /// Unlike MoveFileToAsync, this also takes the original name and the source parent, so both
        /// ends of the move are given explicitly.
        /// </summary>
        Task<ISingleFolderResponse> MoveFolderToAsync(ExecutionContext executionContext, FileSystemId folderId, FileSystemName originalName, FileSystemName newName, IFileSystemId fromParentId, IFileSystemId targetParentId, CancellationToken ct);

        Task DeleteFileAsync(ExecutionContext executionContext, FileSystemId fileId, CancellationToken ct);

        Task DeleteFolderAsync(ExecutionContext executionContext, FileSystemId folderId, CancellationToken ct);

        /// <summary>
        /// Lock and unlock return a SingleFileResponse, while delete returns a bare Task.
        /// </summary>
        Task<SingleFileResponse> LockFileAsync(ExecutionContext executionContext, FileSystemId fileId, CancellationToken ct);

        Task<SingleFileResponse> UnlockFileAsync(ExecutionContext executionContext, FileSystemId fileId, CancellationToken ct);

        Task<SingleFileResponse> CreateFileAsync(ExecutionContext executionContext, IFileSystemId parentFolderId, FileSystemName name,
            IEnumerable<IFileSystemReference> referencedFileIds, IEnumerable<IFileSystemReference> circularReferenceParentFileIds, FilePath tempFilePath, CancellationToken ct);

        Task<ISingleFolderResponse> CreateFolderAsync(ExecutionContext executionContext, IFileSystemId parentFolderId, FileSystemName name, CancellationToken ct);

        /// <summary>
        /// Subscription calls take neither an ExecutionContext nor a CancellationToken. A
        /// subscription is created for a whole folder hierarchy but cancelled by a single folder
        /// id.
        /// </summary>
        Task CreateRemoteFileSystemSubscriberAsync(IEnumerable<FileSystemId> syncFolderHierarchy, string syncToken, bool isResubscribe, IRemoteFileSystemSubscriber subscriber);

        Task CancelRemoteFileSystemSubscriberAsync(IFileSystemId syncFolderId);

        Task<SingleFileResponse> GetFileAsync(ExecutionContext executionContext, FileSystemId fileId, CancellationToken ct);

        Task<ISingleFolderResponse> GetFolderAsync(ExecutionContext executionContext, FileSystemId folderId, CancellationToken ct);

        /// <summary>
        /// The result is a read-only dictionary keyed by string, not a list in input order.
        /// </summary>
        Task<IReadOnlyDictionary<string, RemoteFileSystemItem>> GetItemsByPermanentIdsAsync(IEnumerable<string> permanentIds, CancellationToken ct);

        /// <summary>
        /// These two lookups are synchronous, unlike the operations around them.
        /// </summary>
        string GetPermanentIdForItem(FileSystemId itemId);
        string GetProjectIdForItem(FileSystemId itemId);

        /// <summary>
        /// No CancellationToken is taken here, so a thumbnail fetch cannot be cancelled through
        /// this call.
        /// </summary>
        Task<byte[]> GetThumbnailAsync(FileSystemId fileSystemId, int size);

        /// <summary>
        /// Synchronous call that maps a sequence of TranslationItem to TranslationResult.
        /// </summary>
        IEnumerable<TranslationResult> TranslateItems(IEnumerable<TranslationItem> items);

        Task<long> GetMaxFileSizeForUploadAsync();

        Task<string> GetViewOnlineUrlForItemAsync(IFileSystemObjectExtendedInformation extendedInformation, IFileSystemObjectExtendedInformation parentFolderInformation, CancellationToken ct);

        /// <summary>
        /// Gets file details from Cloud Storage Files.
        /// </summary>
        /// <param name="executionContext">Execution context.</param>
        /// <param name="fileSystemId">FileSystemId.</param>
        /// <param name="ct">The cancellation token to cancel.(optional)</param>
        /// <returns><see cref="CloudStorageFileDetails"/>.</returns>
        Task<CloudStorageFileDetails> GetCloudStorageFileDetailsAsync(ExecutionContext executionContext, FileSystemId fileSystemId, CancellationToken ct);

        /// <summary>
        /// Docs: https://aps.autodesk.com/v2/reference/https-developer-api-umd-autodesk-com-v2-folders-urn-custom-column-definitions-get
        /// </summary>
        Task<NamingStandardRuleConfiguration> GetNamingStandardAsync(ExecutionContext executionContext, IFileSystemId folderId, IFolderNamingStandard folderNamingStandard, CancellationToken ct);

        /// <summary>
        /// The caller chooses batchSize to control how the urns are grouped, and the result maps
        /// string keys to naming standards.
        /// </summary>
        Task<IDictionary<string, IFolderNamingStandard>> GetNamingStandardsAsync(ExecutionContext executionContext, IFileSystemId folderId, IEnumerable<string> urns, int batchSize, CancellationToken ct);

        /// <summary>
        /// Takes its own batch size for grouping ids and reports the outcome as a single bool.
        /// </summary>
        Task<bool> ProcessFileViewablesAsync(IEnumerable<FileSystemId> fileSystemIds, int processViewableApiBatchSize, CancellationToken ct);

        /// <summary>
        /// Unlike GetNamingStandardAsync, this takes no context or token.
        /// </summary>
        Task<bool> HasNamingStandardAsync(IFileSystemId folderId);

        /// <summary>
        /// Populates a dictionary that maps RVT references such as external Xref, to a BIM360 file. This is needed by DE on-demand model fix
        /// when uploading files so that IReferenceProcessor can translate if it's an IDataExplorerReference (the Xref should have been being
        /// uploaded to BIM360 DS).
        /// </summary>
        /// <param name="fileId">File identifier for a file uploaded from desktop</param>
        Task<IEnumerable<IReferencedRemoteFile>> GetReferencedItemsAsync(IFileSystemId fileId, CancellationToken ct);

        /// <summary>
        /// Returns a string-to-string map and takes no CancellationToken.
        /// </summary>
        Task<IDictionary<string, string>> GetDataExplorerPropertiesAsync(FileSystemId fileSystemId);

        #endregion
    }
}
