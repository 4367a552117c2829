/*
 * Holds the outcome of scanning one workspace folder: the folder itself, every scanned path, and
 * the entities reported as issues, which the nested enums classify.
 */
using System.Collections.Generic;

using Autodesk.Common.IO;

namespace Comet.Common.Contracts.FileSystem.Virtual.WorkspaceScan
{
    public interface IWorkspaceScanResult
    {
        FolderPath ScannedFolderPath { get; }

        IEnumerable<IWorkspaceScanEntity> AllWorkspaceScanIssues();

        IEnumerable<FileSystemPath> ScannedPaths();

        public enum ItemState
        {
            /// <summary>
            /// Unknown comes first, so it is the value of a default ItemState.
            /// </summary>
            Unknown,
            Untracked,
            Pending,
            Synced,
            Invalid,
            Duplicate
        }

        public enum OperationType
        {
            Unknown,
            Create,
            Delete,
            Edit,
            Move,
            Rename,
            Download,
            Dehydrate,
            Exclude
        }
    }
}
