namespace Comet.Common.Contracts.FileSystem.Remote.Responses
{
    /// <summary>
    /// Folder counterpart of SingleFileResponse, exposed through ISingleFolderResponse; the
    /// constructor accepts a null folder without checking.
    /// </summary>
    public sealed record SingleFolderResponse : ISingleFolderResponse
    {
        public SingleFolderResponse(IRemoteFolder ResultFolder)
        {
            this.ResultFolder = ResultFolder;
        }

        public IRemoteFolder ResultFolder { get; init; }

        public void Deconstruct(out IRemoteFolder ResultFolder)
        {
            ResultFolder = this.ResultFolder;
        }
    }
}
