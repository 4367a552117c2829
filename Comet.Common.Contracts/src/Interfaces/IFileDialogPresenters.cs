/*
 * Shows save, open and folder browser dialogs and returns the chosen paths as FilePath or
 * FolderPath values, or a sequence of FilePath values for the open dialogs.
 */
namespace Comet.Common.Contracts.Interfaces
{
    using System.Collections.Generic;

    using Autodesk.Common.IO;

    public interface IFileDialogPresenters
    {
        FilePath ShowSaveFileDialog(
            string defaultExtension,
            string fileFilter);

        /// <summary>
        /// The two ShowOpenFileDialog overloads differ only by the caption; initialDirectory is
        /// optional and defaults to null in both.
        /// </summary>
        IEnumerable<FilePath> ShowOpenFileDialog(
            bool multiselect,
            bool checkFileExists,
            string filter,
            FolderPath initialDirectory = null);

        IEnumerable<FilePath> ShowOpenFileDialog(
            bool multiselect,
            bool checkFileExists,
            string filter,
            string caption,
            FolderPath initialDirectory = null);

        FolderPath ShowFolderBrowserDialog(string description, FolderPath selectedPath = null);

        /// <summary>
        /// Unlike ShowFolderBrowserDialog, selectedPath has no default here, and a virtual location
        /// must be given as well.
        /// </summary>
        FolderPath ShowFolderBrowserDialogInVirtualLocation(string description, FolderPath selectedPath, FolderPath virtualLocation);
    }
}
