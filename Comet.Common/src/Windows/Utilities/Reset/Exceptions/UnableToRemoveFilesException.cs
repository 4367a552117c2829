/*
 * Exception carrying the files a reset could not remove. The constructor runs Check.IsNotNull on
 * the list before storing it, and keeps that same sequence rather than copying it.
 */
using Autodesk.Extensions;
using System.Collections.Generic;

namespace Comet.Common.Windows.Utilities.Reset.Exceptions
{
    public sealed class UnableToRemoveFilesException : System.Exception
    {
        public IEnumerable<string> FilesNotRemoved { get; }

        public UnableToRemoveFilesException(IEnumerable<string> filesNotRemoved)
        {
            Check.IsNotNull(filesNotRemoved, nameof(filesNotRemoved));

            // Holds the caller's enumerable itself, so a lazy sequence is evaluated again each
            // time it is read.
            FilesNotRemoved = filesNotRemoved;
        }
    }
}
