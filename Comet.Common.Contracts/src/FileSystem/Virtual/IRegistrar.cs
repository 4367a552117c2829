/*
 * Checks whether a folder path is registered, and derives a sync root id from a stable id.
 */
using System.Threading.Tasks;

using Comet.Common.Contracts.FileSystem.Common;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IRegistrar
    {
        Task<bool> IsRegisteredPathAsync(FolderPath path);

        string GenerateSyncRootId(string stableId);
    }
}
