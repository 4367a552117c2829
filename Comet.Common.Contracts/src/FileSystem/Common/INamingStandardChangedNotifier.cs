using System;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.FileSystem.Common
{
    /// <summary>
    /// Describes events fired when Vertex validates names against known Naming Standards
    /// </summary>
    public interface INamingStandardChangedNotifier
    {
        /// <summary>
        /// Event fired when a Vertex Naming Standard validation operation completes.
        /// </summary>
        event EventHandler<NamingStandardChangedEventArgs> NamingStandardChanged;

        /// <summary>
        /// Event fired when a Vertex Naming Standard compliance check on a file completes.
        /// </summary>
        event EventHandler<ComplianceStatusChangedEventArgs> ComplianceStatusChanged;

        /// <summary>
        /// Invoke this event when a Vertex Naming Standard has been run on a folder.
        /// </summary>
        void OnNamingStandardChanged(FileSystemPath parentFolder, FileSystemPath targetFolder, IFolderNamingStandard namingStandard);
        /// <summary>
        /// Invoke this event when a Vertex Naming Standard compliance check has been run on a file.
        /// </summary>
        void OnComplianceStatusChanged(FilePath filePath, IFileComplianceInformation complianceInformation);
    }
}
