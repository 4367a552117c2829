namespace Comet.Common.Contracts.Constants
{
    /// <summary>
    /// This is a list of File-related actions that are used in conjunction in Analytics reports.
    /// </summary>
    public static class FileActionConstants
    {
        public const string FileDownloadStarted = "FileDownloadStarted";
        public const string FileDownloadSuccess = "FileDownloadSuccess";
        public const string FileDownloadFailure = "FileDownloadFailure";
        public const string FileUploadStarted = "FileUploadStarted";
        public const string FileUploadSuccess = "FileUploadSuccess";
        public const string FileUploadFailure = "FileUploadFailure";
    }
}
