/*
 * Event data that pairs a file path with that file's compliance information. The constructor
 * rejects a null for either value, so handlers can read both properties without checking for null.
 */
using System;
using Autodesk.Common.IO;
using Autodesk.Extensions;
using JetBrains.Annotations;

namespace Comet.Common.Contracts.FileSystem.Common
{
    public class ComplianceStatusChangedEventArgs : EventArgs
    {
        public FilePath FilePath { get; }

        public IFileComplianceInformation ComplianceInformation { get; }

        public ComplianceStatusChangedEventArgs(
            [NotNull] FilePath filePath,
            [NotNull] IFileComplianceInformation complianceInformation)
        {
            Check.IsNotNull(filePath, nameof(filePath));
            Check.IsNotNull(complianceInformation, nameof(complianceInformation));

            FilePath = filePath;
            ComplianceInformation = complianceInformation;
        }
    }
}
