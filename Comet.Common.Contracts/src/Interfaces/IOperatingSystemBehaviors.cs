using Autodesk.Common.IO;

namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// Lets callers query the platform before choosing the hash-based upload path.
/// </summary>
public interface IOperatingSystemBehaviors
{
    /// <summary>
    /// Used to safely determine if the OS supports Hash Upload Optimization
    /// </summary>
    /// <param name="filePath">A valid file path</param>
    /// <returns>true if we support else false </returns>
    bool SupportsHashUploadOptimization(FilePath filePath);
}
