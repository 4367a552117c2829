using System.Diagnostics.CodeAnalysis;

namespace Comet.Common.Contracts.Interfaces;

/// <summary>
/// Provides methods for working around the 260 character max path length limitation
/// inherent in the Windows Kernel32 API.
/// </summary>
/// <remarks>
/// Normal paths have a maximum length of approximately 260 characters within the Kernel32 API.
/// Extended APIs can operate up to about 32,000 characters or so depending on bitness.
/// In order to use the extended (32k) length you must annotate the path with a GUID-Path to
/// avoid the error NO_MORE_FILES.
/// See https://learn.microsoft.com/en-us/windows/win32/fileio/maximum-file-path-limitation for more information.
/// <para/>
/// Users should not need to know if a path is normal or extended. Instead, try to use methods in some flavor
/// that does not take a long path, and when an exception is thrown because of the length of the path,
/// then subsequently call the corresponding method on an implementation of this type that will handle
/// all the edge-cases of String manipulation.
/// <para/>
/// We don't use UNC-prefixed paths because doing so would be incompatible with mapped
/// network drives.
/// </remarks>
public interface ILongPathHelper
{
    /// <summary>
    /// Gets the short-path of the corresponding long-path proving one exists.
    /// </summary>
    /// <param name="path">The long-path or short-path to convert.</param>
    /// <returns>
    /// The 16-bit legacy Windows short path e.g. C:\\Looooongfr33dum~1\\quert~11.txt
    /// This is not the same as the Windows short or local path. Those are generally the last part of the path
    /// in this case quert~11.txt.
    /// </returns>
    public string GetShortPath(string path);

    /// <summary>
    /// Gets the long-path of the corresponding short-path provided one exists.
    /// </summary>
    /// <param name="path">The long-path or short-path to convert.</param>
    /// <returns>The 32k normal Windows long-path e.g. C:\\Looooongfreedum\\querty.txt</returns>
    public string GetLongPath(string path);

    /// <summary>
    /// Safely tries to get the long-path of the corresponding short-path provided one exists.
    /// </summary>
    /// <param name="path">The long-path or short-path to convert.</param>
    /// <param name="longPath">The 32k normal Windows long-path e.g. C:\\Looooongfreedum\\querty.txt</param>
    /// <returns>True if a long-path exists; False if the path does not exist or does not have a long-path.</returns>
    public bool TryGetLongPath(string path, [NotNullWhen(true)] out string? longPath);
}
