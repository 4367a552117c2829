/*
 * Reads and writes the list of Comet workspace paths as strings.
 */
using System.Collections.Generic;

namespace Comet.Common.Contracts.Interfaces
{
    public interface ICometRegistry
    {
        IEnumerable<string> GetCometWorkspacePaths();

        void SetCometWorkspacePaths(IEnumerable<string> paths);
    }
}
