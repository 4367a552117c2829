using System;
using System.Collections.Generic;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.Interfaces
{
    /// <summary>
    /// Copies or moves files and reports problems through events instead of exceptions.
    /// </summary>
    public interface ICopyService
    {
        /// <summary>
        /// Raised with the exception when a copy fails.
        /// </summary>
        event Action<Exception> CopyErrorOccurred;

        /// <summary>
        /// Raised when a file of an unsupported type is met.
        /// </summary>
        event Action UnsupportedFileTypeEncountered;

        /// <summary>
        /// Raised when the sources do not share one parent folder.
        /// </summary>
        event Action DifferentParentFolderEncountered;

        /// <summary>
        /// Raised with the validation result when the destination fails its checks.
        /// </summary>
        event Action<ILocationValidationResult> LocationErrorEncountered;

        /// <summary>
        /// Pass the result of ExpandSourcePathsAndCheckAnyReferenceSupportedFiles; when
        /// deleteSourceAfterCopy is true this acts as a move.
        /// </summary>
        void CopyFiles(
            IEnumerable<IFileSystemPath> sourcePaths,
            FolderPath destinationPath,
            IExpandSourcePathsResult expandSourcePathsResult,
            bool deleteSourceAfterCopy);


        /// <summary>
        /// This method will validate a destination folder path and check if it's a valid copy location.
        /// </summary>
        /// <param name="destinationPath">destination path.</param>
        /// <param name="notifyOnError">Send notifications on failure.</param>
        /// <returns>bool based on validity.</returns>
        bool ValidateDestinationPath(FolderPath destinationPath, bool notifyOnError = true);

        /// <summary>
        /// Collects additional files that need to be copied based on the reference relationship of the source files.
        /// </summary>
        /// <param name="sourcePaths">Source paths.</param>
        /// <returns>Instance of <typeparamref name="IExpandSourcePathsResult"/>.</returns>
        IExpandSourcePathsResult ExpandSourcePathsAndCheckAnyReferenceSupportedFiles(
            IEnumerable<IFileSystemPath> sourcePaths);
        
        /// <summary>
        /// Only checks the condition; ValidateSourcePathsHaveSameParentFolder is the validating
        /// variant.
        /// </summary>
        bool SourcePathsHaveSameParentFolder(IEnumerable<IFileSystemPath> sourcePaths);

        /// <summary>
        /// Unlike SourcePathsHaveSameParentFolder, this validates, which may raise
        /// DifferentParentFolderEncountered.
        /// </summary>
        bool ValidateSourcePathsHaveSameParentFolder(IEnumerable<IFileSystemPath> sourcePaths);
    }
}
