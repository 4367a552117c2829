/*
 * Event data for a naming-standard change on a folder, carrying the folder, its parent and the new
 * standard. The constructor takes the parent before the folder, which is the reverse of the
 * property order, and it rejects null for all three.
 */
using System;
using Autodesk.Extensions;
using JetBrains.Annotations;

namespace Comet.Common.Contracts.FileSystem.Common
{
    public class NamingStandardChangedEventArgs : EventArgs
    {
        public Autodesk.Common.IO.FileSystemPath FolderPath { get; }

        public Autodesk.Common.IO.FileSystemPath ParentFolder { get; }

        public IFolderNamingStandard NamingStandard { get; }

        public NamingStandardChangedEventArgs([NotNull] Autodesk.Common.IO.FileSystemPath parentFolder, [NotNull] Autodesk.Common.IO.FileSystemPath folderPath, [NotNull] IFolderNamingStandard namingStandard)
        {
            Check.IsNotNull(parentFolder, "parentFolder");
            Check.IsNotNull(folderPath, "folderPath");
            Check.IsNotNull(namingStandard, "namingStandard");

            FolderPath = folderPath;
            ParentFolder = parentFolder;
            NamingStandard = namingStandard;
        }
    }
}
