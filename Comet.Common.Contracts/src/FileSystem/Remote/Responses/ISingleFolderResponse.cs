/*
 * Response wrapper that carries one remote folder as its result.
 */
namespace Comet.Common.Contracts.FileSystem.Remote.Responses
{
    public interface ISingleFolderResponse
    {
        IRemoteFolder ResultFolder { get; }
    }
}
