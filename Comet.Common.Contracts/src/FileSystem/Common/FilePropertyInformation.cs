/*
 * Bundles a file's property map with its lock, naming-standard and compliance information. Every
 * part is optional and stored exactly as passed, so consumers must null-check each property; a
 * null map is not the same as an empty one.
 */
#nullable enable

using System.Collections.Generic;
using JetBrains.Annotations;

namespace Comet.Common.Contracts.FileSystem.Common
{
    public sealed class FilePropertyInformation
    {
        public FilePropertyInformation(
            IReadOnlyDictionary<string, IFileSystemPropertyValue>? properties,
            IFileLockInformation? lockInformation,
            IFolderNamingStandard? namingStandard,
            IFileComplianceInformation? fileCompliance)
        {
            Properties = properties;
            LockInformation = lockInformation;
            NamingStandard = namingStandard;
            FileCompliance = fileCompliance;
        }

        public IReadOnlyDictionary<string, IFileSystemPropertyValue>? Properties { get; }

        public IFileLockInformation? LockInformation { get; }

        public IFolderNamingStandard? NamingStandard { get; }

        public IFileComplianceInformation? FileCompliance { get; }
    }
}
