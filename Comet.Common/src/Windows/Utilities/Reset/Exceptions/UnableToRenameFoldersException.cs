/*
 * Exception listing folders that could not be renamed, with a flag telling whether those folders
 * are workspace folders.
 */
using System.Collections.Generic;
using System.Linq;

namespace Comet.Common.Windows.Utilities.Reset.Exceptions
{
    public sealed class UnableToRenameFoldersException : System.Exception
    {
        public IReadOnlyCollection<string> FoldersNotRenamed { get; }

        public bool AreWorkspaceFolders { get; }

        public UnableToRenameFoldersException(IEnumerable<string> foldersNotRenamed, bool areWorkspaceFolders)
        {
            // ToArray takes a snapshot, so later changes to the source do not show here; a null
            // argument throws ArgumentNullException.
            FoldersNotRenamed = foldersNotRenamed.ToArray();
            AreWorkspaceFolders = areWorkspaceFolders;
        }
    }
}
