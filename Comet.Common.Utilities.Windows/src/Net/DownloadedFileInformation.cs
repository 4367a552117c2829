namespace Comet.Common.Utilities.Net
{
	/// <summary>
	///     Handles results from the <see cref="PublicFileDownloader.DownloadFile()"/> method.
	/// </summary>
	public class DownloadedFileInformation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DownloadedFileInformation"/> class.
		/// </summary>
		/// <param name="fileContents">The file contents.</param>
		internal DownloadedFileInformation(string fileContents)
		{
			// The success form always has no error, and its contents may still be empty.
			FileContents = fileContents;
			Result = DownloadFileResult.Success;
			Error = null;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DownloadedFileInformation"/> class.
		/// </summary>
		/// <param name="result">The result.</param>
		/// <param name="exceptionDetails">The error.</param>
		internal DownloadedFileInformation(DownloadFileResult result, System.Exception exceptionDetails)
		{
			// The failure form always has null contents, which DownloadCompleteEventArgs uses to
			// decide the content source.
			Result = result;
			Error = exceptionDetails;
			FileContents = null;
		}

		/// <summary>
		/// Gets the result of the download.
		/// </summary>
		/// <value>
		/// The result.
		/// </value>
		public DownloadFileResult Result { get; }

		/// <summary>
		/// Gets the error if one occurred while trying to download the file.
		/// </summary>
		/// <value>
		/// The error.
		/// </value>
		public System.Exception Error { get; }

		/// <summary>
		/// Gets the downloaded file contents.
		/// </summary>
		/// <value>
		/// The file contents.
		/// </value>
		public string FileContents { get; }

	}
}
