/*
 * Exception naming one folder that could not be renamed, stored as given without any check.
 */
using System;

namespace Comet.Common.Windows.Utilities.Reset.Exceptions
{
    public sealed class UnableToRenameFolderException : Exception
    {
        public string FolderNotRenamed { get; }

        public UnableToRenameFolderException(string folderNotRenamed)
        {
            FolderNotRenamed = folderNotRenamed;
        }
    }
}
