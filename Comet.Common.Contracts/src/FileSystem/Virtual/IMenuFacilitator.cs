/*
 * Lists menu options for a selection of paths and runs one chosen by its Id asynchronously, with
 * cancellation, returning a bool.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.Common.IO;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IMenuFacilitator
    {
        IEnumerable<IMenuOption> GetMenus(IEnumerable<FileSystemPath> selection);
        Task<bool> TryExecuteCommandAsync(string menuOptionId, IEnumerable<FileSystemPath> selection, CancellationToken ct);
    }
}
