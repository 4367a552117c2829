using Autodesk.Common.IO;

using JetBrains.Annotations;

namespace Comet.Common.Contracts.FileSystem.Common
{
    /// <summary>
    /// Exclusion is decided by file extension alone, from a plain string path.
    /// </summary>
    public interface IFileExclusionInfoProvider
    {
        /// <summary>
        /// Detects if the given file path represents a file that should be excluded
        /// based on its file extension.
        /// </summary>
        /// <param name="path">The file to be inspected</param>
        /// <returns>true to indicate the file should be excluded</returns>
        [MustUseReturnValue]
        bool IsFileExtensionExcluded(string path);
    }
}
