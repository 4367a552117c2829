using System.Collections.Generic;

using Autodesk.Common.IO;

namespace Comet.Common.Contracts.Interfaces
{
    /// <summary>
    /// Dialog abstraction; every method returns a path or a null or empty value when the user
    /// cancels.
    /// </summary>
    public interface IFileDialogs
    {
        /// <summary>
        /// Helper to display a SaveFile dialog.
        /// </summary>
        /// <param name="defaultExtension">The default extension to use.</param>
        /// <param name="fileFilter">The filter.</param>
        FilePath ShowSaveFileDialog(string defaultExtension, string fileFilter);

        /// <summary>
        /// Shows the open file dialog .
        /// </summary>
        /// <param name="multiselect">if set to <c>true</c> [multiselect].</param>
        /// <param name="checkFileExists">Check that selected file(s) exist.</param>
        /// <param name="filter">File type filter</param>
        /// <param name="initialDirectory">A optional initial directory for the open file dialog.</param>
        /// <returns>The file path(s) selected by the user (empty or null for cancel)</returns>
        IEnumerable<FilePath> ShowOpenFileDialog(bool multiselect, bool checkFileExists, string filter, FolderPath? initialDirectory = null);

        /// <summary>
        /// Shows the open file dialog.
        /// </summary>
        /// <param name="multiselect">if set to <c>true</c> [multiselect].</param>
        /// <param name="checkFileExists">Check that selected file(s) exist.</param>
        /// <param name="filter">File type filter</param>
        /// <param name="caption">The dialog caption.</param>
        /// <param name="initialDirectory">A optional initial directory for the open file dialog.</param>
        /// <returns>The file path(s) selected by the user (empty or null for cancel)</returns>
        IEnumerable<FilePath> ShowOpenFileDialog(bool multiselect, bool checkFileExists, string filter, string caption, FolderPath? initialDirectory = null);

        /// <summary>
        /// Show the folder browse dialog.
        /// </summary>
        /// <param name="description">The description text.</param>
        /// <param name="selectedPath">A optional initial path selection.</param>
        FolderPath? ShowFolderBrowserDialog(string description, FolderPath? selectedPath = null);

        /// <summary>
        /// Shows the folder browser dialog within a virtual file system location.
        /// </summary>
        /// <param name="description">The description text.</param>
        /// <param name="selectedPath">A optional initial path selection.</param>
        /// <param name="virtualLocation">The virtual folder location to clip the dialog to.</param>
        /// <returns>Path to a folder with virtual location underlying path</returns>
        FolderPath? ShowFolderBrowserDialogInVirtualLocation(string description, FolderPath selectedPath, FolderPath virtualLocation);
    }
}
