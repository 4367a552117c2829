namespace Comet.Common.Contracts.FileSystem.Remote.Responses
{
    /// <summary>
    /// A positional-style record wrapping one file result; Deconstruct allows "var (file) =
    /// response".
    /// </summary>
    public sealed record SingleFileResponse
    {
        public SingleFileResponse(IRemoteFile ResultFile)
        {
            this.ResultFile = ResultFile;
        }

        /// <summary>
        /// Init-only, so a "with" expression can swap the file while the record stays immutable
        /// after construction.
        /// </summary>
        public IRemoteFile ResultFile { get; init; }

        public void Deconstruct(out IRemoteFile ResultFile)
        {
            ResultFile = this.ResultFile;
        }
    }
}
