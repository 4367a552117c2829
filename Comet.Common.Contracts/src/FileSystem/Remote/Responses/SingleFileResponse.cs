namespace Comet.Common.Contracts.FileSystem.Remote.Responses
{
    /// <summary>
    /// A positional record wrapping one file result; Deconstruct allows "var (file) =
    /// response".
    /// </summary>
    /// <param name="ResultFile">
    /// Init-only, so a "with" expression can swap the file while the record stays immutable
    /// after construction.
    /// </param>
    public sealed record SingleFileResponse(IRemoteFile ResultFile);
}
