using System.Collections.Generic;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    /// <summary>
    /// Exposes only the creation event, so subscribers cannot create placeholders.
    /// </summary>
    public interface IReadOnlyPlaceholderFactory
    {
        /// <summary>
        /// Invoked when new placeholders are created.
        /// </summary>
        event System.Action<IEnumerable<Autodesk.Common.IO.FileSystemPath>> PlaceholdersCreated;
    }
}
