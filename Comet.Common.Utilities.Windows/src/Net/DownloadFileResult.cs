/*
 * Lists the outcomes that a file download can report.
 */
namespace Comet.Common.Utilities.Net
{
    public enum DownloadFileResult
    {
        Success,
        NoInternetConnection,
        InvalidFileContent,
        Error
    }
}
