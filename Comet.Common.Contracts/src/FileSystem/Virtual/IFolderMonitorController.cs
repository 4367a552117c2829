/*
 * Exposes one settable Enabled flag for a folder monitor controller.
 */
namespace Comet.Common.Contracts.FileSystem.Virtual
{
    public interface IFolderMonitorController
    {
        bool Enabled { get; set; }
    }
}
