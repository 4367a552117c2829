/*
 * Looks up an Inventor project file for a source file from workspace paths, and lists legacy data
 * source instances.
 */
using System.Collections.Generic;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.Interfaces
{
    public interface ICometServicesBridge
    {
        FilePath GetInventorProjectFromWorkspacePaths(FilePath sourceFile);

        IEnumerable<ILegacyDataSourceInstance> GetLegacyDataSourceInstances();
    }
}
