/*
 * Exposes a remote file, its reference id and a needs-fixing flag.
 */
namespace Comet.Common.Contracts.FileSystem.Remote
{
    public interface IReferencedRemoteFile
    {
        IRemoteFile Item { get; }
        bool NeedsFixing { get; }
        string ReferenceId { get; }
    }
}
