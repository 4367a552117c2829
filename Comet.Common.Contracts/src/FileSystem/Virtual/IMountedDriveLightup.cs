using Comet.Common.Contracts.Interfaces;
using System.Threading;
using System.Threading.Tasks;

namespace Comet.Common.Contracts.FileSystem.Virtual
{
    /// <summary>
    /// Mount hooks: StartAsync runs during mounting, LightupAsync only after mounting and
    /// monitoring setup.
    /// </summary>
    public interface IMountedDriveLightup
    {
        /// <summary>
        /// Initial set up code that runs when the drive is being mounted.
        /// </summary>
        Task StartAsync(IDriveMounter driveMounter, Autodesk.Common.IO.FolderPath workspaceParentFolder, CancellationToken ct);

        /// <summary>
        /// Any code that should run once the drive is mounted and after the monitoring has been initialized.
        /// </summary>
        Task LightupAsync(CancellationToken ct);

    }
}
