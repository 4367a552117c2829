/*
 * Immutable record that wraps a single remote folder as an ISingleFolderResponse.
 */
namespace Comet.Common.Contracts.FileSystem.Remote.Responses
{
    public sealed record SingleFolderResponse(IRemoteFolder ResultFolder) : ISingleFolderResponse;
}
